/*
 * Builds the read-only EF Core runtime metadata for the FilterCategoriesBase entity, so a compiled
 * model can skip model building at startup. Create registers the entity type with its eleven
 * scalar properties, primary key and MandantID index. CreateForeignKey1 then links it to Mandanten
 * through MandantID and adds the navigations on both sides. CreateAnnotations marks it as the root
 * of a table-per-type hierarchy stored in the FILTER schema. Create must run before
 * CreateForeignKey1, whose property and key lookups use the null-forgiving operator on what Create
 * added.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using global::System.Linq.Expressions;
using global::Microsoft.Data.SqlClient;
using global::Microsoft.EntityFrameworkCore;
using global::Microsoft.EntityFrameworkCore.ChangeTracking;
using global::Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using global::Microsoft.EntityFrameworkCore.Diagnostics;
using global::Microsoft.EntityFrameworkCore.Infrastructure;
using global::Microsoft.EntityFrameworkCore.Internal;
using global::Microsoft.EntityFrameworkCore.Metadata;
using global::Microsoft.EntityFrameworkCore.Metadata.Internal;
using global::Microsoft.EntityFrameworkCore.Update;
using global::Microsoft.EntityFrameworkCore.Update.Internal;
using global::Microsoft.EntityFrameworkCore.ValueGeneration;
using global::Priletra.life.data.EntityClasses;
using global::Microsoft.EntityFrameworkCore.Storage;
using global::Microsoft.EntityFrameworkCore.Storage.Json;
using global::Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
using global::Microsoft.Extensions.DependencyInjection;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class FilterCategoriesBaseEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it as the base type of the five
        /// derived types and later to CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's collections up front; propertyCount 11 matches the eleven
            // AddProperty calls below, and keyCount and unnamedIndexCount match the single AddKey
            // and AddIndex calls.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterCategoriesBase",
                typeof(FilterCategoriesBase),
                baseEntityType,
                discriminatorValue: "FilterCategoriesBase",
                derivedTypesCount: 5,
                propertyCount: 11,
                navigationCount: 3,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is filled by the database on insert, and 0 is its sentinel, so a new entity whose
            // ID is still 0 counts as unset. Changing ID after it has been saved throws.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // Under table-per-type each derived type has its own table that repeats the key, so ID
            // needs a mapping entry for every one of those tables.
            var relationalOverrides = new StoreObjectDictionary<RuntimeRelationalPropertyOverrides>();
            // Each entry passes false and null, so ID keeps its default column name in that table
            // and is not renamed.
            relationalOverrides.Add(StoreObjectIdentifier.Table("Bausteinfilter", "FILTER"), new RuntimeRelationalPropertyOverrides(
                iD,
                StoreObjectIdentifier.Table("Bausteinfilter", "FILTER"),
                false,
                null));
            relationalOverrides.Add(StoreObjectIdentifier.Table("Kontaktefilter", "FILTER"), new RuntimeRelationalPropertyOverrides(
                iD,
                StoreObjectIdentifier.Table("Kontaktefilter", "FILTER"),
                false,
                null));
            relationalOverrides.Add(StoreObjectIdentifier.Table("Teilnehmerfilter", "FILTER"), new RuntimeRelationalPropertyOverrides(
                iD,
                StoreObjectIdentifier.Table("Teilnehmerfilter", "FILTER"),
                false,
                null));
            relationalOverrides.Add(StoreObjectIdentifier.Table("Textbausteinfilter", "FILTER"), new RuntimeRelationalPropertyOverrides(
                iD,
                StoreObjectIdentifier.Table("Textbausteinfilter", "FILTER"),
                false,
                null));
            relationalOverrides.Add(StoreObjectIdentifier.Table("Vorgangsfilter", "FILTER"), new RuntimeRelationalPropertyOverrides(
                iD,
                StoreObjectIdentifier.Table("Vorgangsfilter", "FILTER"),
                false,
                null));
            // Without this annotation the five derived tables would have no per-table record of
            // the shared ID column.
            iD.AddAnnotation("Relational:RelationalOverrides", relationalOverrides);
            // ID is backed by a SQL Server identity column, which produces the value that OnAdd
            // expects.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Bezeichnung is not marked nullable, so it is required, and it is limited to 100
            // characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            // Non-key properties are all set to None so SQL Server never treats them as identity
            // or sequence columns.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften and Filterbedingungen are nullable strings with no maxLength, so this
            // model puts no length limit on them.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Farbe and Schriftfarbe share the same shape: optional strings of at most 20
            // characters.
            var farbe = runtimeEntityType.AddProperty(
                "Farbe",
                typeof(string),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("Farbe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<Farbe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            farbe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var filterbedingungen = runtimeEntityType.AddProperty(
                "Filterbedingungen",
                typeof(string),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("Filterbedingungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<Filterbedingungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            filterbedingungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The two bool flags are required columns. False is both their CLR default and their
            // sentinel.
            var istDynamischerFilter = runtimeEntityType.AddProperty(
                "IstDynamischerFilter",
                typeof(bool),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("IstDynamischerFilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<IstDynamischerFilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            istDynamischerFilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istStandard = runtimeEntityType.AddProperty(
                "IstStandard",
                typeof(bool),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("IstStandard", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<IstStandard>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            istStandard.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KategorieArt is a required int whose sentinel is 0, the CLR default for int.
            var kategorieArt = runtimeEntityType.AddProperty(
                "KategorieArt",
                typeof(int),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("KategorieArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<KategorieArt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            kategorieArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is int?, so a filter category may belong to no Mandanten row.
            // CreateForeignKey1 looks this property up by name, so it must be added here first.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Reihenfolge is an optional int, so rows with no value store null rather than 0.
            var reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int?),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<Reihenfolge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Schriftfarbe is the eleventh and last property and fills the propertyCount given
            // above.
            var schriftfarbe = runtimeEntityType.AddProperty(
                "Schriftfarbe",
                typeof(string),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("Schriftfarbe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<Schriftfarbe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            schriftfarbe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single column ID, which is the key the derived tables repeat.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This is an unnamed, non-unique index on the foreign key column. Many categories can
            // share one MandantID, and many can have it null.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID },
                name: null,
                unique: false);

            // Relationships and table annotations are not set yet; the caller adds them through
            // the other two methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// The caller passes this type as the dependent and Mandanten as the principal. Both must
        /// already hold their ID properties and key, or the null-forgiving lookups below fail at
        /// run time.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is optional, matching the nullable MandantID. With ClientSetNull,
            // deleting a tracked Mandanten row makes EF set MandantID to null on the tracked
            // categories in memory, instead of relying on a database cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // The Mandant reference lives on the dependent side. The auto-property backing field
            // is registered so EF can set the value directly, not through the property setter.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(FilterCategoriesBase).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FilterCategoriesBase).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // FilterCategories is the inverse collection on Mandanten, typed as
            // List<FilterCategoriesBase>. Instances of any derived type can therefore appear in
            // the same list.
            var filterCategories = principalEntityType.AddNavigation("FilterCategories",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<FilterCategoriesBase>),
                propertyInfo: typeof(Mandanten).GetProperty("FilterCategories", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Mandanten).GetField("<FilterCategories>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can keep or annotate it further.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Runs after the properties and relationships exist and sets where and how the entity type
        /// is stored.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Setting FunctionName, SqlQuery and the two view annotations to null maps the type
            // only to its table, not to a function, query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // TPT gives each derived type its own table joined on ID. This is why ID carries
            // overrides for five tables in Create.
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
            // All tables in the hierarchy, including the five derived ones named in Create, use
            // the FILTER schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The base table holds the eleven shared columns. Derived tables hold only their own
            // columns plus ID.
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterCategoriesBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not add an OUTPUT clause when it reads back
            // generated values, such as the identity ID, on insert or update.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
