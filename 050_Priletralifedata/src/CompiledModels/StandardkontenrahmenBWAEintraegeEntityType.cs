/*
 * Builds the runtime EF Core metadata for the StandardkontenrahmenBWAEintraege entity, so the
 * model does not have to be built by convention at startup. Create registers the entity type with
 * its ten scalar properties, the primary key on ID and an index on BWAID. CreateForeignKey1 has to
 * run after the principal StandardkontenrahmenBWA type has been created: it links BWAID to that
 * type's ID and adds the navigations on both sides. CreateAnnotations then maps the type to its
 * table and schema and sets the SQL Server options.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods that fill a RuntimeModel, and no state of its own; each
    /// method works on the RuntimeEntityType it is given.
    /// </summary>
    [EntityFrameworkInternal]
    public class StandardkontenrahmenBWAEintraegeEntityType
    {
        /// <summary>
        /// A null baseEntityType registers this as a root type without inheritance; the returned
        /// type is what CreateForeignKey1 and CreateAnnotations later receive.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what the methods here add to this type: 10 properties, the single
            // BWA navigation, 1 key, 1 foreign key and the unnamed BWAID index; Eintraege is
            // counted on the principal type instead.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.StandardkontenrahmenBWAEintraege",
                typeof(StandardkontenrahmenBWAEintraege),
                baseEntityType,
                indexerPropertyInfo: null,
                propertyCount: 10,
                navigationCount: 1,
                skipNavigationCount: 0,
                keyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0);

            // PreferField makes EF read and write the compiler-generated backing field rather than
            // the property accessors. With OnAdd generation and sentinel 0, a new entity whose ID
            // is still 0 is treated as having no key yet, so the database supplies one. Throw
            // after save means that changing the ID of a saved entity fails on the next save.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                nullable: false,
                sentinel: 0);
            // Marks ID as a SQL Server identity column, which is where the value generated on add
            // comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // BWAID is a non-nullable int with no value generation, because it is the foreign key
            // filled from the related StandardkontenrahmenBWA. Sentinel 0 is the value EF treats
            // as unset.
            var bWAID = runtimeEntityType.AddProperty(
                "BWAID",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("BWAID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<BWAID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // None is set on every non-key column so that no SQL Server value generation applies
            // to them.
            bWAID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Beschriftung is an optional string with no length limit given, so its column width
            // is left to the provider default.
            var beschriftung = runtimeEntityType.AddProperty(
                "Beschriftung",
                typeof(string),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("Beschriftung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<Beschriftung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            beschriftung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable int? uses null, not a sentinel, as its unset value, so no sentinel is
            // passed here or for the other int? columns.
            var eintragBis = runtimeEntityType.AddProperty(
                "EintragBis",
                typeof(int?),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("EintragBis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<EintragBis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eintragBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EintragNr and Funktion below are required ints, where 0 is the sentinel in the same
            // way as for BWAID.
            var eintragNr = runtimeEntityType.AddProperty(
                "EintragNr",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("EintragNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<EintragNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            eintragNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eintragVon = runtimeEntityType.AddProperty(
                "EintragVon",
                typeof(int?),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("EintragVon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<EintragVon>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eintragVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var funktion = runtimeEntityType.AddProperty(
                "Funktion",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("Funktion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<Funktion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            funktion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KontoBis and KontoVon follow the same nullable int? pattern as EintragBis and
            // EintragVon.
            var kontoBis = runtimeEntityType.AddProperty(
                "KontoBis",
                typeof(int?),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("KontoBis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<KontoBis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            kontoBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kontoVon = runtimeEntityType.AddProperty(
                "KontoVon",
                typeof(int?),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("KontoVon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<KontoVon>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            kontoVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 1 maps SH to a column of at most one character; null is still allowed.
            var sH = runtimeEntityType.AddProperty(
                "SH",
                typeof(string),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("SH", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<SH>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 1);
            sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is created first and then promoted with SetPrimaryKey, because AddKey alone
            // only registers it as an alternate key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on BWAID is the one counted in AddEntityType; it backs lookups of
            // the entries of one StandardkontenrahmenBWA.
            var index = runtimeEntityType.AddIndex(
                new[] { bWAID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects both entity types to be in the model already, and the principal to have its key
        /// on ID; FindProperty("BWAID") resolves the property that Create added.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade deletes the dependent entries when their StandardkontenrahmenBWA is deleted.
            // required: true matches BWAID being non-nullable, and unique: false allows many
            // entries per StandardkontenrahmenBWA.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BWAID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // The BWA reference lives on the dependent, hence onDependent: true. The property
            // lookup also accepts non-public properties, while the value still goes through the
            // backing field.
            var bWA = declaringEntityType.AddNavigation("BWA",
                runtimeForeignKey,
                onDependent: true,
                typeof(StandardkontenrahmenBWA),
                propertyInfo: typeof(StandardkontenrahmenBWAEintraege).GetProperty("BWA", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWAEintraege).GetField("<BWA>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection is added on the principal type as a List, so loading a
            // StandardkontenrahmenBWA can fill its Eintraege with these rows.
            var eintraege = principalEntityType.AddNavigation("Eintraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<StandardkontenrahmenBWAEintraege>),
                propertyInfo: typeof(StandardkontenrahmenBWA).GetProperty("Eintraege", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenBWA).GetField("<Eintraege>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Called after Create, on the same type. The null function, SQL query and view entries
        /// leave the entity mapped only to the table named here.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Places the table in this schema instead of the connection's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "StandardkontenrahmenBWAEintraege");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to read back the generated
            // ID; EF retrieves it by another statement instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
