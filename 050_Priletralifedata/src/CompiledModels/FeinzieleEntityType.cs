/*
 * Builds the EF Core runtime metadata for the Feinziele entity: eight scalar properties, the
 * Zeitraum complex property, two indexes, three foreign keys with their navigations, and the
 * mapping to table ZALLELIO.Feinziele. Create registers the entity type and its members on a
 * RuntimeModel. The CreateForeignKey methods then look properties up by name on that type and link
 * it to principal types, so they only work after Create has run and after each principal's ID key
 * exists. CreateAnnotations adds the table, schema and no-OUTPUT-clause settings. The disabled
 * warnings cover locals that are assigned but never read, such as kompetenzID0 and feinziele
 * (219), and obsolete members (612, 618).
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods and keeps no state. Every property and field is bound through
    /// reflection by its exact name, so renaming a member of Feinziele, Kompetenzen,
    /// Teilnahmeverlauf or ZeitraumType without changing the strings here makes GetProperty or
    /// GetField return null.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class FeinzieleEntityType
    {
        /// <summary>
        /// Returns the new entity type with its scalar properties, complex property and indexes in
        /// place; no foreign keys are added here. When baseEntityType is left null, Feinziele is
        /// registered as a root type; a non-null value places it under that base in the hierarchy.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts must agree with what follows: eight AddProperty calls below, one complex
            // property from ZeitraumComplexProperty, two AddIndex calls, and three foreign keys
            // from CreateForeignKey1 to 3. discriminatorValue "Feinziele" is the value that marks
            // this type's rows when types share a hierarchy.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Feinziele",
                typeof(global::Priletra.life.data.EntityClasses.Feinziele),
                baseEntityType,
                discriminatorValue: "Feinziele",
                propertyCount: 8,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Each property is bound to its public accessor and to the hidden backing field C#
            // creates for an auto-property. nullable: true lets the column hold NULL, and
            // ValueGenerationStrategy None means SQL Server assigns no identity value, so whatever
            // the object holds is what gets saved.
            var bemerkungen = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("Bemerkungen", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)bemerkungen).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Ergebnis follows the same pattern as Bemerkungen: optional text with no value
            // generation.
            var ergebnis = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("Ergebnis", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Ergebnis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Ergebnis>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)ergebnis).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KompetenzID is int? and nullable, which is what allows CreateForeignKey2 to build an
            // optional relationship; a null here means the row points at no Kompetenzen.
            var kompetenzID = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("KompetenzID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("KompetenzID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<KompetenzID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)kompetenzID).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kontrolle is another optional string column bound through its auto-property backing
            // field.
            var kontrolle = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("Kontrolle", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Kontrolle", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Kontrolle>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)kontrolle).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is a non-nullable int, so its column does not accept NULL. sentinel: 0 names
            // 0, the CLR default for int, as the value EF Core treats as not set for this
            // property.
            var status = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("Status", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)status).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StatusGrund is optional, so a row can carry a Status without any StatusGrund text.
            var statusGrund = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("StatusGrund", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("StatusGrund", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<StatusGrund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)statusGrund).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is a non-nullable int with sentinel 0. It is the column
            // CreateForeignKey3 turns into a required key, so each saved row must reference a
            // Teilnahmeverlauf by its ID.
            var teilnahmeverlaufID = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("TeilnahmeverlaufID", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)teilnahmeverlaufID).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Ziel is the only string property added without nullable: true. That makes it the one
            // text column mapped as not accepting NULL.
            var ziel = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)runtimeEntityType).AddProperty("Ziel", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Ziel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Ziel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)ziel).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds Zeitraum after the scalar properties and before the indexes. Its two DateTime?
            // members become columns of this same table instead of a separate entity.
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // Non-unique index on the foreign key column KompetenzID. The local is named
            // kompetenzID0 only because kompetenzID already holds the property, and it is never
            // read again.
            var kompetenzID0 = runtimeEntityType.AddIndex(new[] { kompetenzID });

            // Same kind of index on TeilnahmeverlaufID, backing lookups of all Feinziele rows that
            // belong to one Teilnahmeverlauf, such as loading the Teilnahmeverlauf.Feinziele
            // collection.
            var teilnahmeverlaufID0 = runtimeEntityType.AddIndex(new[] { teilnahmeverlaufID });

            return runtimeEntityType;
        }

        /// <summary>
        ///     This method is an internal artifact and is not intended for any other use.  It may be changed or removed without notice.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Links this type's ID to the principal's ID key as unique and required, so Feinziele
            // ID 42 needs a principal row with ID 42, each principal has at most one such
            // dependent, and deleting the principal cascades to it. ID is not among the eight
            // properties Create declares, so this lookup depends on ID being reachable through
            // baseEntityType. No navigation is added for this key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringEntityType).FindProperty("ID") },
                principalEntityType.FindKey(new[] { ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)principalEntityType).FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        ///     This method is an internal artifact and is not intended for any other use.  It may be changed or removed without notice.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional many-to-one link from KompetenzID to Kompetenzen.ID; because required is
            // not set, a null KompetenzID is allowed. Under ClientSetNull the database does not
            // cascade. If a tracked Kompetenzen with ID 7 is deleted, EF Core sets KompetenzID to
            // null on the tracked Feinziele that held 7, and rows that are not tracked are left
            // for the database to handle.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringEntityType).FindProperty("KompetenzID") },
                principalEntityType.FindKey(new[] { ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)principalEntityType).FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // Reference navigation on the dependent side, Feinziele.Kompetenz, typed Kompetenzen
            // and set through its backing field.
            var kompetenz = declaringEntityType.AddNavigation("Kompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kompetenzen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Kompetenz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Kompetenz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on the principal, Kompetenzen.Feinziele, held as List<Feinziele>.
            // Both navigations share runtimeForeignKey, so when both ends are tracked, EF Core
            // fix-up keeps the reference and the collection in step.
            var feinziele = principalEntityType.AddNavigation("Feinziele",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Feinziele>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kompetenzen).GetProperty("Feinziele", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kompetenzen).GetField("<Feinziele>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        ///     This method is an internal artifact and is not intended for any other use.  It may be changed or removed without notice.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required many-to-one link from TeilnahmeverlaufID to Teilnahmeverlauf.ID with
            // Cascade: deleting Teilnahmeverlauf 5 also deletes every Feinziele whose
            // TeilnahmeverlaufID is 5. Unlike CreateForeignKey1 it is not unique, so one
            // Teilnahmeverlauf can own many Feinziele.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringEntityType).FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)principalEntityType).FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference Feinziele.Teilnahmeverlauf, typed Teilnahmeverlauf.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This collection has the same name, Feinziele, as the one in CreateForeignKey2. They
            // do not collide because this one is added to Teilnahmeverlauf and reflected from that
            // class.
            var feinziele = principalEntityType.AddNavigation("Feinziele",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Feinziele>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Feinziele", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Feinziele>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        ///     This method is an internal artifact and is not intended for any other use.  It may be changed or removed without notice.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)runtimeEntityType).AddAnnotation("Relational:FunctionName", null);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)runtimeEntityType).AddAnnotation("Relational:Schema", "ZALLELIO");
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)runtimeEntityType).AddAnnotation("Relational:SqlQuery", null);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)runtimeEntityType).AddAnnotation("Relational:TableName", "Feinziele");
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)runtimeEntityType).AddAnnotation("Relational:ViewName", null);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)runtimeEntityType).AddAnnotation("Relational:ViewSchema", null);
            ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)runtimeEntityType).AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the setup of the Zeitraum complex property. It keeps no state and is called from
        /// Create with the entity type being built.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Adds Zeitraum to declaringType, fills its complex type with Bis and Von, and then
            /// copies the table mapping onto that complex type. It needs declaringType to exist
            /// already, which is why Create calls it after adding the entity type.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type's name qualifies ZeitraumType with its owner and property path,
                // so this usage gets its own complex type. propertyCount 2 matches the two
                // properties Bis and Von added below.
                var property = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringType).AddComplexProperty("Zeitraum", typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType), "Priletra.life.data.EntityClasses.Feinziele.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Feinziele).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                // Bis and Von are added to this complex type, not to the entity, so on each
                // Feinziele they are reached through Zeitraum.
                var complexType = property.ComplexType;

                // Bis binds to the explicit field bis instead of an auto-property backing field.
                // The Relational:ColumnName annotation fixes its column as ZeitraumBis, and the
                // column accepts NULL.
                var bis = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty("Bis", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)bis).AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)bis).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis: explicit field von, column ZeitraumVon, nullable, and no value
                // generation.
                var von = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty("Von", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)von).AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)von).AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)complexType).AddAnnotation("Relational:FunctionName", null);
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)complexType).AddAnnotation("Relational:Schema", "ZALLELIO");
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)complexType).AddAnnotation("Relational:SqlQuery", null);
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)complexType).AddAnnotation("Relational:TableName", "Feinziele");
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)complexType).AddAnnotation("Relational:ViewName", null);
                ((Microsoft.EntityFrameworkCore.Infrastructure.RuntimeAnnotatableBase)complexType).AddAnnotation("Relational:ViewSchema", null);

                // The complex type repeats the schema and table of its owner, ZALLELIO.Feinziele, so
                // its columns are placed in the same table as the entity.
                return property;
            }
        }
    }
}
