/*
 * Builds the EF Core runtime metadata for the GeldtransferlistenSpalteneinstellungen entity: five
 * scalar properties, an identity primary key, two single-column indexes, two required cascading
 * foreign keys with navigations on both ends, and its table mapping. Create must run first,
 * because it registers the type and the FeldID and GeldtransferlisteID properties.
 * CreateForeignKey1 and CreateForeignKey2 then find those properties by name and need the
 * principal types to exist with a key on their ID property. CreateAnnotations places the type in a
 * table in the QCASH schema.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class GeldtransferlistenSpalteneinstellungenEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to the foreign-key and annotation
        /// methods. When baseEntityType is null, the type is registered with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts match what this file adds. The five properties and one key are added
            // here. The two navigations, Feld and Geldtransferliste, are declared on this type by
            // the foreign-key methods. Keep the counts in step if members are added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.GeldtransferlistenSpalteneinstellungen",
                typeof(GeldtransferlistenSpalteneinstellungen),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is produced by the database on insert. With sentinel 0, an entity whose ID is
            // still 0 counts as unsaved and gets a new value. PropertySaveBehavior.Throw makes EF
            // raise an exception if a saved entity's ID is changed.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Tells the SQL Server provider that ID is an IDENTITY column, so inserts leave it out
            // and read the assigned number back.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Breite is a non-nullable double, so 0.0 is its default unset value.
            var breite = runtimeEntityType.AddProperty(
                "Breite",
                typeof(double),
                propertyInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetProperty("Breite", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetField("<Breite>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0.0);
            // None means the application always supplies Breite; the database never generates it.
            breite.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is the only nullable property of this entity. No length limit is set
            // on it here.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FeldID is the dependent column that CreateForeignKey1 looks up by this exact name,
            // so renaming it breaks that lookup.
            var fELDID = runtimeEntityType.AddProperty(
                "FeldID",
                typeof(int),
                propertyInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetProperty("FeldID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetField("<FeldID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            fELDID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GeldtransferlisteID is the column that CreateForeignKey2 looks up by name. Like
            // FeldID, it is a required int with sentinel 0.
            var geldtransferlisteID = runtimeEntityType.AddProperty(
                "GeldtransferlisteID",
                typeof(int),
                propertyInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetProperty("GeldtransferlisteID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetField("<GeldtransferlisteID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            geldtransferlisteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key covers ID alone. The principal entities are expected to use the same
            // single-column ID shape, because the foreign keys resolve FindKey on "ID".
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on FeldID backs lookups of all column settings for one field.
            var index = runtimeEntityType.AddIndex(
                new[] { fELDID });

            // The second unnamed index, on GeldtransferlisteID, backs lookups of all column
            // settings for one list.
            var index0 = runtimeEntityType.AddIndex(
                new[] { geldtransferlisteID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links FeldID to the principal's ID key. Required means every row must reference an
        /// existing field. Cascade means deleting a field also deletes its column settings.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FeldID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            // Feld is the reference navigation on the dependent side, typed
            // GeldtransferlistenFelder and bound to the property's auto-property backing field.
            var feld = declaringEntityType.AddNavigation("Feld",
                runtimeForeignKey,
                onDependent: true,
                typeof(GeldtransferlistenFelder),
                propertyInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetProperty("Feld", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetField("<Feld>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This is the inverse collection on GeldtransferlistenFelder. EF fills a
            // List<GeldtransferlistenSpalteneinstellungen> through its backing field with the
            // dependents that share the same FeldID.
            var spalteneinstellungen = principalEntityType.AddNavigation("Spalteneinstellungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<GeldtransferlistenSpalteneinstellungen>),
                propertyInfo: typeof(GeldtransferlistenFelder).GetProperty("Spalteneinstellungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenFelder).GetField("<Spalteneinstellungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Works the same way as CreateForeignKey1 but for GeldtransferlisteID. Deleting a
        /// Geldtransferlisten row cascades to its column settings.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("GeldtransferlisteID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            var geldtransferliste = declaringEntityType.AddNavigation("Geldtransferliste",
                runtimeForeignKey,
                onDependent: true,
                typeof(Geldtransferlisten),
                propertyInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetProperty("Geldtransferliste", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenSpalteneinstellungen).GetField("<Geldtransferliste>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Geldtransferlisten also names its collection Spalteneinstellungen. This does not
            // clash with the navigation in CreateForeignKey1, because each is declared on a
            // different principal type.
            var spalteneinstellungen = principalEntityType.AddNavigation("Spalteneinstellungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<GeldtransferlistenSpalteneinstellungen>),
                propertyInfo: typeof(Geldtransferlisten).GetProperty("Spalteneinstellungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Geldtransferlisten).GetField("<Spalteneinstellungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Setting the function, SQL query and view annotations to null maps the entity only to
            // the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "GeldtransferlistenSpalteneinstellungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider reads back the generated ID on insert without
            // using an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
