/*
 * Describes the BuchungExportSachkonten entity to Entity Framework Core's runtime model, so the
 * mapping is built from these explicit calls rather than from conventions. Create registers the
 * entity type with its four scalar properties, a primary key on ID and a non-unique index on
 * StapelID. CreateForeignKey1 then links StapelID to the ID key of BuchungExportStapel and adds a
 * navigation on each side. CreateAnnotations maps the type to a SQL Server table.
 * CreateForeignKey1 finds StapelID and the principal's ID key by name, so Create must already have
 * run for both entity types.
 */
using System.Reflection;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Diagnostics;
using System.Linq.Expressions;
using System.Numerics;
using Priletra.life.data.EntityClasses;
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class BuchungExportSachkontenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts reserve room for the members added later: four properties, one key and
            // one index here, plus the one foreign key added in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BuchungExportSachkonten",
                typeof(BuchungExportSachkonten),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is filled by the database on insert. Sentinel 0 is the value EF reads as "not
            // set", so a new entity with ID 0 gets a generated value. Throw makes any change to ID
            // after saving raise an exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(BuchungExportSachkonten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungExportSachkonten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column, which produces the value on
            // insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The reflection lookups bind EF to the public property and its auto-property backing
            // field. maxLength 40 caps the column width.
            var kontobeschriftung = runtimeEntityType.AddProperty(
                "Kontobeschriftung",
                typeof(string),
                propertyInfo: typeof(BuchungExportSachkonten).GetProperty("Kontobeschriftung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungExportSachkonten).GetField("<Kontobeschriftung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 40);
            kontobeschriftung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kontonummer allows at most 9 characters.
            var kontonummer = runtimeEntityType.AddProperty(
                "Kontonummer",
                typeof(string),
                propertyInfo: typeof(BuchungExportSachkonten).GetProperty("Kontonummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungExportSachkonten).GetField("<Kontonummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 9);
            kontonummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StapelID holds the foreign key to BuchungExportStapel. Unlike ID it is not
            // generated, so a value of 0 counts as unset until a key is supplied or fixed up from
            // the Stapel navigation.
            var stapelID = runtimeEntityType.AddProperty(
                "StapelID",
                typeof(int),
                propertyInfo: typeof(BuchungExportSachkonten).GetProperty("StapelID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungExportSachkonten).GetField("<StapelID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            stapelID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The index is non-unique because many rows may share one StapelID. It is the single
            // unnamed index counted in Create.
            var index = runtimeEntityType.AddIndex(
                new[] { stapelID },
                unique: false);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required with Cascade. Every row must reference an existing
            // BuchungExportStapel, and deleting that batch also deletes its rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StapelID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            // Stapel is the reference on the dependent side. lazyLoadingEnabled lets it load on
            // first access when lazy-loading proxies are configured.
            var stapel = declaringEntityType.AddNavigation("Stapel",
                runtimeForeignKey,
                onDependent: true,
                typeof(BuchungExportStapel),
                propertyInfo: typeof(BuchungExportSachkonten).GetProperty("Stapel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungExportSachkonten).GetField("<Stapel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // Sachkonten is the inverse collection on BuchungExportStapel, typed as
            // List<BuchungExportSachkonten>. It shares the same foreign key, so EF treats both
            // navigations as one relationship.
            var sachkonten = principalEntityType.AddNavigation("Sachkonten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BuchungExportSachkonten>),
                propertyInfo: typeof(BuchungExportStapel).GetProperty("Sachkonten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungExportStapel).GetField("<Sachkonten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null values state that the type maps to a table, not to a function, a raw SQL
            // query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BuchungExportSachkonten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves read back generated values such as ID without an OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
