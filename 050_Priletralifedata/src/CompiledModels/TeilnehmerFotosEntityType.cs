/*
 * Builds the EF Core runtime metadata for the TeilnehmerFotos entity and maps it to the table
 * QBASE.TeilnehmerFotos. Create registers three scalar properties, the TechDaten complex property
 * with its twelve columns, and the primary key. CreateForeignKey1 then ties TeilnehmerID to
 * PersonenBase.ID as a required one-to-one relationship and adds a navigation on each side.
 * CreateAnnotations attaches the table and schema mapping. Create has to run before
 * CreateForeignKey1, because the foreign key looks up the TeilnehmerID property by name on the
 * entity type that Create builds.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    /// <summary>
    /// Static factory for the compiled model. It holds no state; every method works only on the
    /// RuntimeEntityType or RuntimeModel passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class TeilnehmerFotosEntityType
    {
        /// <summary>
        /// Adds the entity type to the model, fills in its properties, complex property and key,
        /// and returns it. The caller later passes the result to CreateForeignKey1 and
        /// CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added across the methods here: three AddProperty calls on
            // the entity, one complex property, one navigation ("Person") and one foreign key from
            // CreateForeignKey1, and one key. If a member is added or removed below, the matching
            // count must change too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerFotos",
                typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos),
                baseEntityType,
                propertyCount: 3,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                keyCount: 1);

            // TeilnehmerID is the primary key and also the foreign key to PersonenBase.ID. The
            // sentinel 0 is the value EF treats as "not set". PropertySaveBehavior.Throw makes EF
            // raise an exception if the key is changed after the row has been saved.
            var tEILNEHMERID = runtimeEntityType.AddProperty(
                "TeilnehmerID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetProperty("TeilnehmerID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetField("<TeilnehmerID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // No SQL Server identity or sequence strategy applies here. The key value must come
            // from the related PersonenBase rather than from the database.
            tEILNEHMERID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the only scalar property declared with nullable: true. A null value here is
            // stored as NULL.
            var tEILNEHMEREIGENSCHAFTEN = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetProperty("Eigenschaften", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetField("<Eigenschaften>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                sentinel: null,
                nullable: true);
            tEILNEHMEREIGENSCHAFTEN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Binary image data. It has no nullable argument, so the runtime property is not
            // marked nullable. This differs from Eigenschaften above.
            var tEILNEHMERFOTOPICTUREDATA = runtimeEntityType.AddProperty(
                "PictureData",
                typeof(byte[]),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetProperty("PictureData", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetField("<PictureData>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                sentinel: null);
            tEILNEHMERFOTOPICTUREDATA.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property is attached to the same entity type. Its columns therefore live
            // in the TeilnehmerFotos table rather than in a separate one.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of the single TeilnehmerID property. SetPrimaryKey makes it the
            // identity EF uses for tracking and for the foreign key below.
            var key = runtimeEntityType.AddKey(
                new[] { tEILNEHMERID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the relationship from this entity (the dependent) to PersonenBase (the
        /// principal). It requires that Create has already added TeilnehmerID, and that the
        /// principal already has a key on its "ID" property. The name lookups depend on both.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique: true together with a foreign key that is also the primary key makes this
            // one-to-one: each PersonenBase has at most one photo row. With Cascade, deleting the
            // PersonenBase also deletes its TeilnehmerFotos row. With required: true, a photo
            // cannot exist without a person.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true);

            // Navigation on the dependent side. TeilnehmerFotos.Person is read and written through
            // the compiler-generated backing field of the auto-property.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetProperty("Person", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetField("<Person>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance));

            // The inverse navigation lives on PersonenBase, so onDependent is false. It adds no
            // navigation to this entity type, which is why navigationCount above is 1.
            var foto = principalEntityType.AddNavigation("Foto",
                runtimeForeignKey,
                onDependent: false,
                typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Foto", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Foto>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping to the entity type. Null values mark that no function, SQL
        /// query or view is mapped, so EF reads and writes the table directly.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name below, this maps the entity to QBASE.TeilnehmerFotos.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerFotos");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Set to false, so the SQL Server provider does not use an OUTPUT clause to read
            // generated values back from INSERT and UPDATE statements on this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property for TeilnehmerFotos. Each of its members becomes a
        /// column of the owning table, named with the prefix "TechDaten".
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Returns the complex property after registering all twelve members on its complex
            /// type and copying the owner's table mapping onto that type.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. TechDatenType is
                // used both as the CLR type of the property and as the type of its complex type.
                var tECHDATEN = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.TeilnehmerFotos.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetProperty("TechDaten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFotos).GetField("<TechDaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyCount: 12);
                // The members are added to the complex type, not to the entity. The entity's own
                // propertyCount of 3 therefore does not include them.
                var complexType = tECHDATEN.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType members are bound to named
                // private fields such as _archiviert. The ColumnName annotation is what puts the
                // "TechDaten" prefix on each column name.
                var techDatenArchiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: false );
                techDatenArchiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                techDatenArchiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so it has a null sentinel and the column allows NULL.
                var techDatenArchiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true);
                techDatenArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                techDatenArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The string is limited to 4 characters through maxLength. The same limit is set
                // on the other three user fields (ErstelltUser, GeaendertUser, GeloeschtUser).
                var techDatenArchiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true,
                    maxLength: 4);
                techDatenArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                techDatenArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime. Its sentinel is DateTime's default
                // value, 0001-01-01 00:00:00 with Unspecified kind, which EF treats as "not set".
                var techDatenErstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                techDatenErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                techDatenErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other three user fields, ErstelltUser has no nullable: true, so it is
                // the only required string among them. It also keeps the 4-character limit.
                var techDatenErstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    maxLength: 4);
                techDatenErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                techDatenErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true);
                techDatenGeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                techDatenGeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true,
                    maxLength: 4);
                techDatenGeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                techDatenGeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false. It pairs with the nullable
                // GeloeschtDatum and GeloeschtUser below.
                var techDatenGeloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: false );
                techDatenGeloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                techDatenGeloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true);
                techDatenGeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                techDatenGeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true,
                    maxLength: 4);
                techDatenGeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                techDatenGeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The limit of 50 characters set here is the only string length among these
                // members that is not 4.
                var techDatenV5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true,
                    maxLength: 50);
                techDatenV5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                techDatenV5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int with a null sentinel. Like every member here, it has no value
                // generation strategy.
                var techDatenV5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    sentinel: null,
                    nullable: true);
                techDatenV5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                techDatenV5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the owner's relational mapping on the complex type. This lets the
                // relational layer resolve QBASE.TeilnehmerFotos as the table for the TechDaten
                // columns. If the entity's schema or table name changes, these values must change
                // with it.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerFotos");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller in Create ignores the return value. The complex property is already
                // attached to the entity type by AddComplexProperty.
                return tECHDATEN;
            }

        }
    }
}
