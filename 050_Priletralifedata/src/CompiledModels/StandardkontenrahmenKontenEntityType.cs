/*
 * Builds the Entity Framework Core runtime metadata for the StandardkontenrahmenKonten entity, so
 * the model exists as fixed objects instead of being worked out from conventions. Create registers
 * the entity type with its twelve scalar properties, a primary key on ID and an index on
 * KontorahmenID. CreateForeignKey1 then ties KontorahmenID to the ID key of a principal entity
 * type and adds a navigation on each side. CreateAnnotations maps the type to its table and
 * schema. CreateForeignKey1 finds properties and keys by name, so Create must already have run for
 * both this type and the principal type.
 */
#pragma warning disable 219, 612, 618
#nullable disable

using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The class holds no state; each method works only on the model objects passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class StandardkontenrahmenKontenEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType describe everything added to this type here and in
        /// CreateForeignKey1: twelve properties, one navigation (Kontorahmen), one foreign key, one
        /// unnamed index and one key. They should be kept in step when members are added or
        /// removed.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // sharedClrType false means the CLR type StandardkontenrahmenKonten stands for this
            // one entity type only; baseEntityType stays null unless the caller passes a base.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.StandardkontenrahmenKonten",
                typeof(StandardkontenrahmenKonten),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 12,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With OnAdd and sentinel 0, a new entity whose ID is still 0 counts as having no key,
            // so the SQL Server identity column supplies the value on insert. Because
            // afterSaveBehavior is Throw, changing ID on an already saved entity raises an
            // exception on save.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            ((RuntimeProperty)iD).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is bound to its public property and its auto-property backing field.
            // DeclaredOnly limits the lookup to members declared on StandardkontenrahmenKonten
            // itself. Beschriftung has no nullable flag, so it is a required string of at most 300
            // characters.
            var beschriftung = runtimeEntityType.AddProperty(
                "Beschriftung",
                typeof(string),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("Beschriftung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<Beschriftung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 300);

            ((RuntimeProperty)beschriftung).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FE and the next property, Funktion, are nullable ints, so they need no sentinel;
            // null is their unset value.
            var fE = runtimeEntityType.AddProperty(
                "FE",
                typeof(int?),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("FE", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<FE>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);

            ((RuntimeProperty)fE).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var funktion = runtimeEntityType.AddProperty(
                "Funktion",
                typeof(int?),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("Funktion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<Funktion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);

            ((RuntimeProperty)funktion).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // HFTyp is a required int. The None strategy annotation, used on every property except
            // ID, keeps SQL Server from treating the column as an identity.
            var hFTyp = runtimeEntityType.AddProperty(
                "HFTyp",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("HFTyp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<HFTyp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);

            ((RuntimeProperty)hFTyp).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kontenzweck is an optional string capped at 500 characters.
            var kontenzweck = runtimeEntityType.AddProperty(
                "Kontenzweck",
                typeof(string),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("Kontenzweck", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<Kontenzweck>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);

            ((RuntimeProperty)kontenzweck).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KontoBis and KontoVon are both required ints with sentinel 0. The model declares no
            // rule linking the two values.
            var kontoBis = runtimeEntityType.AddProperty(
                "KontoBis",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("KontoBis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<KontoBis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);

            ((RuntimeProperty)kontoBis).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kontoVon = runtimeEntityType.AddProperty(
                "KontoVon",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("KontoVon", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<KontoVon>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);

            ((RuntimeProperty)kontoVon).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KontorahmenID is the foreign key column. It is indexed below, and CreateForeignKey1
            // looks it up by this exact name, so a rename must be made in both places.
            var kontorahmenID = runtimeEntityType.AddProperty(
                "KontorahmenID",
                typeof(int),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("KontorahmenID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<KontorahmenID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);

            ((RuntimeProperty)kontorahmenID).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SKIBeschriftung and SKIFunktion are optional strings limited to 5 characters each.
            var sKIBeschriftung = runtimeEntityType.AddProperty(
                "SKIBeschriftung",
                typeof(string),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("SKIBeschriftung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<SKIBeschriftung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 5);

            ((RuntimeProperty)sKIBeschriftung).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sKIFunktion = runtimeEntityType.AddProperty(
                "SKIFunktion",
                typeof(string),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("SKIFunktion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<SKIFunktion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 5);

            ((RuntimeProperty)sKIFunktion).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zusatzfunktion = runtimeEntityType.AddProperty(
                "Zusatzfunktion",
                typeof(string),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("Zusatzfunktion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<Zusatzfunktion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);

            ((RuntimeProperty)zusatzfunktion).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key consists of ID alone. It becomes the primary key, and other entity types can
            // reference it.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The index on KontorahmenID is not marked unique. Many rows may therefore carry the
            // same KontorahmenID, which fits the one-to-many relationship set up in
            // CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { kontorahmenID });

            // The caller later passes this entity type to CreateForeignKey1 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this dependent type to the principal type (Standardkontenrahmen, judging by the
        /// navigations). KontorahmenID on the dependent must match the key made of the principal's
        /// ID property. Cascade means deleting a principal row also deletes its rows here. required
        /// true means every row must point to an existing principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { (RuntimeProperty)declaringEntityType.FindProperty("KontorahmenID") },
                principalEntityType.FindKey(new[] { (RuntimeProperty)principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The reference navigation on the dependent side exposes the owning
            // Standardkontenrahmen. It is bound to the Kontorahmen property and its backing field.
            var kontorahmen = declaringEntityType.AddNavigation("Kontorahmen",
                runtimeForeignKey,
                onDependent: true,
                typeof(Standardkontenrahmen),
                propertyInfo: typeof(StandardkontenrahmenKonten).GetProperty("Kontorahmen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(StandardkontenrahmenKonten).GetField("<Kontorahmen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection navigation on the principal side is a List of
            // StandardkontenrahmenKonten on Standardkontenrahmen.Konten. Through it, loading a
            // Standardkontenrahmen can also fill in its rows from this table.
            var konten = principalEntityType.AddNavigation("Konten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<StandardkontenrahmenKonten>),
                propertyInfo: typeof(Standardkontenrahmen).GetProperty("Konten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Standardkontenrahmen).GetField("<Konten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping after the entity type exists. The function name, SQL query,
        /// view name and view schema are all null, so the type maps only to the table named here.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the QCASH schema, so generated SQL qualifies it as
            // QCASH.StandardkontenrahmenKonten.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "StandardkontenrahmenKonten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, the SQL Server provider does not use an OUTPUT clause to
            // read back store-generated values such as the identity ID after inserts and updates.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
