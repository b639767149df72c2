/*
 * Builds the runtime metadata that Entity Framework Core uses to map the
 * BuchungExportPersonenkonten class to a SQL Server table, in place of building the model by
 * convention at startup. Create registers the entity type with its nine properties, primary key
 * and one index. CreateForeignKey1 then links StapelID to the ID key of BuchungExportStapel and
 * adds the navigations on both sides. CreateAnnotations sets the schema and table.
 * CreateForeignKey1 looks up properties and keys by name, so both entity types must already have
 * been created before it runs.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Internal;
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods that fill in a RuntimeModel; the class has no state of its
    /// own.
    /// </summary>
    [EntityFrameworkInternal]
    public class BuchungExportPersonenkontenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's collections and mirror what is added later: nine
            // AddProperty calls and one AddKey and one AddIndex below, plus one foreign key and
            // one navigation in CreateForeignKey1. Adding or removing a member means changing the
            // matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BuchungExportPersonenkonten",
                typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                derivedTypesCount: 0,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1,
                foreignKeyCount: 1,
                propertyCount: 9,
                navigationCount: 1,
                complexPropertyCount: 0);

            // Each property is bound both to its public property and to its compiler-named
            // auto-property backing field, so EF Core can read and write values through the field.
            // OnAdd with sentinel 0 means an ID of 0 counts as "not set" and the database supplies
            // the value on insert. Throw makes any change to ID after the row is saved fail.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is where the OnAdd value comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable argument is given, so Kontonummer is required, unlike the other string
            // columns; values longer than 9 characters exceed the column length.
            var kontonummer = runtimeEntityType.AddProperty(
                "Kontonummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("Kontonummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<Kontonummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 9);
            // This and the matching annotations below mark each non-key column as having no
            // database value generation.
            kontonummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nullable string columns differ only in their maximum length: 15 for
            // Kurzbezeichnung, 40 for each name line, 30 for Ort, 10 for PLZ and 36 for Strasse.
            var kurzbezeichnung = runtimeEntityType.AddProperty(
                "Kurzbezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("Kurzbezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<Kurzbezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 15);
            kurzbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name1 = runtimeEntityType.AddProperty(
                "Name1",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("Name1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<Name1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 40);
            name1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name2 = runtimeEntityType.AddProperty(
                "Name2",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("Name2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<Name2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 40);
            name2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ort = runtimeEntityType.AddProperty(
                "Ort",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("Ort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<Ort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 30);
            ort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var plz = runtimeEntityType.AddProperty(
                "PLZ",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("PLZ", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<PLZ>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            plz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StapelID is the foreign key column to the batch table. As a non-nullable int, its
            // sentinel 0 is the CLR default and marks an unassigned value.
            var stapelID = runtimeEntityType.AddProperty(
                "StapelID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("StapelID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<StapelID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            stapelID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var strasse = runtimeEntityType.AddProperty(
                "Strasse",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("Strasse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<Strasse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 36);
            strasse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on ID becomes the primary key, which also identifies tracked
            // instances in the change tracker.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on StapelID, the one counted by unnamedIndexCount, so rows can be
            // found by their batch.
            var index = runtimeEntityType.AddIndex(
                new[] { stapelID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Must run after Create has been called for both this type and the BuchungExportStapel
        /// type, since it looks up "StapelID" here and the key on "ID" in the principal by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many rows may point to one batch (unique: false). Required: true matches the
            // non-nullable StapelID. With Cascade, deleting a BuchungExportStapel row also deletes
            // its BuchungExportPersonenkonten rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { (RuntimeProperty)declaringEntityType.FindProperty("StapelID") },
                principalEntityType.FindKey(new[] { (RuntimeProperty)principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // Reference navigation on the dependent side, so each row can reach its batch through
            // the Stapel property.
            var stapel = declaringEntityType.AddNavigation("Stapel",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.BuchungExportStapel),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetProperty("Stapel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportPersonenkonten).GetField("<Stapel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection navigation on the principal side, typed as List, so a batch
            // exposes all of its rows through Personenkonten.
            var personenkonten = principalEntityType.AddNavigation("Personenkonten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.BuchungExportPersonenkonten>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportStapel).GetProperty("Personenkonten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BuchungExportStapel).GetField("<Personenkonten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can keep it, while the navigations stay
            // attached to the two entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Null FunctionName, SqlQuery, ViewName and ViewSchema leave the entity mapped only to the
        /// table set here.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name plus the QCASH schema give the target
            // QCASH.BuchungExportPersonenkonten.
            runtimeEntityType.AddAnnotation("Relational:TableName", "BuchungExportPersonenkonten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False tells the SQL Server provider not to use an OUTPUT clause when saving, so the
            // generated ID is read back in another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
