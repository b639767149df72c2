/*
 * Builds the runtime EF Core metadata for the VerträgeStandorte entity: eight scalar columns, the
 * two complex values Gültigkeitszeitraum and TechDaten flattened into columns of the same table, a
 * primary key on ID and two non-unique indexes. Create adds the entity type and everything it owns
 * to the RuntimeModel. CreateForeignKey1 and CreateForeignKey2 then link it to FirmenAdressen and
 * Verträge and add navigations on both sides, and CreateAnnotations sets the table mapping. The
 * foreign-key methods look up properties and keys by name on both entity types, so both types need
 * their properties and keys in place before either method runs. Every property is bound by
 * reflection through string member names, so those strings must stay in step with the entity and
 * value classes.
 */
#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as EF Core internal API, which the EF Core analyzers flag when
    /// application code uses it directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class VerträgeStandorteEntityType
    {
        /// <summary>
        /// Fills the entity type in a fixed order: scalar properties first, then the two complex
        /// properties, then the key and the indexes. AddKey and AddIndex take the property objects
        /// that AddProperty returned, so those calls must come after the properties. baseEntityType
        /// is passed straight through, and with the default null the type has no base type. The
        /// returned type is what CreateForeignKey1, CreateForeignKey2 and CreateAnnotations each
        /// take as a parameter.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts mirror the Add calls below: eight AddProperty calls, two complex
            // properties, two navigations (FirmenAdressen and Vertrag, added in the foreign-key
            // methods), two foreign keys, two unnamed indexes and one key. Adding or removing any
            // of these means changing the matching count here too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VerträgeStandorte",
                typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is an int that the database fills on insert (OnAdd). PropertySaveBehavior.Throw
            // makes EF throw if code changes ID on an entity that is already saved. A sentinel of
            // 0 means an entity whose ID is still 0 counts as new, so EF leaves the column out of
            // the INSERT and lets the database assign it.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn ties the OnAdd generation above to a SQL Server IDENTITY column. This
            // is the only property in the file with a strategy other than None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable decimal, so a missing price is stored as NULL rather than 0.
            var abweichenderPreis = runtimeEntityType.AddProperty(
                "AbweichenderPreis",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("AbweichenderPreis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<AbweichenderPreis>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // decimal(18,2) keeps 18 digits in total with 2 after the point, so the largest value
            // is 9999999999999999.99. A value such as 12.345 does not come back from the database
            // unchanged, because only two decimals are kept.
            abweichenderPreis.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            // None tells the SQL Server provider that no identity or sequence fills this column.
            // Every non-key property below carries the same annotation for the same reason.
            abweichenderPreis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string with no maxLength given here, so this metadata sets no length limit
            // for Bemerkungen.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable double, so a row without a factor holds NULL, which EF keeps distinct from
            // 0.0.
            var berechnungsfaktor = runtimeEntityType.AddProperty(
                "Berechnungsfaktor",
                typeof(double?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("Berechnungsfaktor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<Berechnungsfaktor>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            berechnungsfaktor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Like Bemerkungen: nullable and without a maxLength in this metadata.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable int, which makes the FirmenAdressen relation in CreateForeignKey1
            // required. Sentinel 0 is the CLR default, which EF treats as "not set" for this
            // property.
            var firmenAdressenID = runtimeEntityType.AddProperty(
                "FirmenAdressenID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("FirmenAdressenID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<FirmenAdressenID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            firmenAdressenID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Second half of the composite foreign key to Verträge. In CreateForeignKey2 it pairs
            // with the principal's Version property, not a property named VertragVersion.
            var vertragVersion = runtimeEntityType.AddProperty(
                "VertragVersion",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("VertragVersion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<VertragVersion>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            vertragVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // First half of the composite foreign key to Verträge. It is listed before
            // VertragVersion both in the index and in the foreign key.
            var vertragsNr = runtimeEntityType.AddProperty(
                "VertragsNr",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("VertragsNr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<VertragsNr>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            vertragsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalar ones and before the key. Each
            // Create call adds its columns to this same entity type, which accounts for
            // complexPropertyCount: 2.
            GültigkeitszeitraumComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone. SetPrimaryKey turns it into the primary key, which is
            // the one key counted in keyCount.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on FirmenAdressenID, the column of the first foreign key. A null
            // name makes it one of the two unnamed indexes counted above.
            var index = runtimeEntityType.AddIndex(
                new[] { firmenAdressenID },
                name: null,
                unique: false);

            // Composite index in the same column order as the foreign key in CreateForeignKey2
            // (VertragsNr, then VertragVersion). Because it is not unique, several rows may share
            // one contract number and version.
            var index0 = runtimeEntityType.AddIndex(
                new[] { vertragsNr, vertragVersion },
                name: null,
                unique: false);

            // The entity type is returned with no foreign keys or table annotations yet; those
            // come from the other static methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Connects this entity as the dependent to the principal passed in, through
        /// FirmenAdressenID, and adds a navigation on each side. Both types need their properties
        /// and the principal's key on ID in place, since the lookups below find them by name.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The principal key is looked up by the single property ID, so the principal type
            // needs a key on exactly that property. The ! operators only silence the compiler;
            // they do not guard against a missing lookup result. Cascade means deleting a
            // FirmenAdressen row also deletes its VerträgeStandorte rows. required: true matches
            // the non-nullable FirmenAdressenID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmenAdressenID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent: true puts the reference navigation FirmenAdressen on this entity, bound
            // to its public property and auto-property backing field.
            var firmenAdressen = declaringEntityType.AddNavigation("FirmenAdressen",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("FirmenAdressen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<FirmenAdressen>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            // onDependent: false puts the inverse navigation on the principal. It is a collection
            // typed List<VerträgeStandorte>, reached through the principal's own VerträgeStandorte
            // property.
            var verträgeStandorte = principalEntityType.AddNavigation("VerträgeStandorte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.VerträgeStandorte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("VerträgeStandorte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<VerträgeStandorte>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The foreign key is returned after both navigations are attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Connects this entity to the principal passed in through a two-column foreign key and
        /// adds a navigation on each side. This works the same way as CreateForeignKey1, with a
        /// composite key in place of the single ID.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The two lists pair up by position: VertragsNr goes to VertragsNr and VertragVersion
            // goes to Version. For example, a row with VertragsNr 17 and VertragVersion 3 points
            // to the principal row with VertragsNr 17 and Version 3. Swapping the order in either
            // list would pair the wrong columns. The principal needs a key on exactly those two
            // properties. Delete cascades, and the relation is required.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VertragsNr")!, declaringEntityType.FindProperty("VertragVersion")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("VertragsNr")!, principalEntityType.FindProperty("Version")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Reference navigation Vertrag on the dependent side, typed as Verträge.
            var vertrag = declaringEntityType.AddNavigation("Vertrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Verträge),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("Vertrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<Vertrag>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection Standorte on the principal, typed List<VerträgeStandorte>. The
            // navigation name differs from the entity name here, unlike in CreateForeignKey1.
            var standorte = principalEntityType.AddNavigation("Standorte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.VerträgeStandorte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetProperty("Standorte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetField("<Standorte>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Places the table in the VALDELOR schema under the name VerträgeStandorte. The null
        /// annotations state that the entity maps only to that table, with no view, function or SQL
        /// query behind it.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "VALDELOR");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VerträgeStandorte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider reads back values that the database sets, such
            // as the identity ID, without an OUTPUT clause on the INSERT or UPDATE statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the Create method for the Gültigkeitszeitraum complex property. Create in the
        /// outer class calls it once per entity type.
        /// </summary>
        public static class GültigkeitszeitraumComplexProperty
        {
            /// <summary>
            /// Adds Gültigkeitszeitraum as a complex property of declaringType with two nullable
            /// date columns. It returns the property once the columns and table annotations are
            /// set.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The name ending in "#ZeitraumType" gives this use of ZeitraumType its own
                // complex type. nullable: false means the Gültigkeitszeitraum object itself must
                // be present, even though its Von and Bis values may be null. propertyCount: 2
                // matches the Bis and Von calls below.
                var complexProperty = declaringType.AddComplexProperty(
                    "Gültigkeitszeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.VerträgeStandorte.Gültigkeitszeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("Gültigkeitszeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<Gültigkeitszeitraum>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 2);

                // The complex property's ComplexType is where its own properties are added. They
                // are not added to the entity type directly.
                var runtimeComplexType = complexProperty.ComplexType;
                // Bis is read and written through the field "bis", not through an auto-property
                // backing field as the entity's properties are. Renaming that field in
                // ZeitraumType would break this lookup.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // The column name is the complex property name followed by the member name, so Bis
                // is stored in GültigkeitszeitraumBis. Von below follows the same pattern.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von maps the same way as Bis, through the field "von", and is nullable as well.
                // So a period may be open at either end.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These table annotations repeat the schema and table that CreateAnnotations sets
                // on the entity. If either changes there, these lines need the same change.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "VALDELOR");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "VerträgeStandorte");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The complex property is returned after its type holds both columns and the table
                // mapping.
                return complexProperty;
            }
        }

        /// <summary>
        /// Holds the Create method for the TechDaten complex property. Its twelve columns all sit
        /// in the entity's own table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten with twelve columns to declaringType. Each column is bound to an
            /// underscore-prefixed private field of TechDatenType and renamed with the TechDaten
            /// prefix.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // nullable: false requires a TechDaten object on every entity. propertyCount: 12
                // matches the twelve AddProperty calls below, from Archiviert to V5ID.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.VerträgeStandorte.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeStandorte).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                // The twelve properties below are added to this complex type, not to the entity.
                var runtimeComplexType = complexProperty.ComplexType;
                // Non-nullable bool with a sentinel of false, the CLR default. It is read and
                // written through the field _archiviert.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // As in Gültigkeitszeitraum, the prefix keeps the name distinct within the shared
                // table: Archiviert becomes TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so rows that are not archived can leave it NULL.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // maxLength 4 caps the value at four characters. "ABCD" fits, while a
                // five-character value exceeds the declared length. The same limit applies to
                // ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Unlike the other dates in TechDaten, ErstelltDatum is a non-nullable DateTime.
                // Its sentinel is default(DateTime) with Unspecified kind, so a value never set
                // counts as EF's "not set".
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // No nullable argument is given, so ErstelltUser is required. The four-character
                // limit applies to it as well.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable like ArchiviertDatum, for rows that have not been changed.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable and limited to four characters, like ArchiviertUser.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with a sentinel of false, the same as Archiviert.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable date, read and written through _geloeschtDatum.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable and limited to four characters, like the other user columns.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable string, with a limit of 50 characters instead of the four used by the
                // user columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable int, stored in TechDatenV5ID through the field _v5ID.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The table annotations repeat the entity's own values, so these columns land in
                // VerträgeStandorte in the VALDELOR schema as well.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "VALDELOR");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "VerträgeStandorte");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The complex property is returned after its type holds all twelve columns and the
                // table mapping.
                return complexProperty;
            }
        }
    }
}
