/*
 * Describes the AdressenBase entity to an Entity Framework Core RuntimeModel: its scalar
 * properties, primary key, indexes, two optional references to Bundeslaender and Laender, and its
 * table mapping in schema QBASE. Create registers the type and its columns and must run before
 * either CreateForeignKey method, because those look up BundeslandID, LandID and the principal's
 * ID by name on types that already exist in the model. Each foreign-key method also adds the
 * navigation pair on both ends, so the principal type must have been created first as well.
 * CreateAnnotations then attaches the relational mapping, including the TPT strategy under which
 * base and derived types each map to a table of their own.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods and keeps no state; each method works solely on the RuntimeModel
    /// or RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class AdressenBaseEntityType
    {
        /// <summary>
        /// Passing baseEntityType makes AdressenBase a subtype of that entity; with the default
        /// null it becomes a root type. The returned entity type is the one the foreign-key and
        /// annotation methods below expect.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot change tracking means EF detects edits by comparing current values against
            // a stored copy, so the entity class does not need to raise change notifications.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AdressenBase",
                typeof(global::Priletra.life.data.EntityClasses.AdressenBase),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                "AdressenBase",
                2,
                9,
                0,
                16,
                0,
                0,
                2,
                2,
                0,
                1,
                0);

            // The database fills the key on insert. Sentinel 0 marks an unset key, so a new entity
            // whose ID is still 0 gets a generated value, while any other value is sent to the
            // database as it is. With Throw as the after-save behavior, SaveChanges fails if the
            // ID of an already saved entity is changed.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Holds per-table column settings for ID, keyed by StoreObjectIdentifier. The model
            // reads them through the annotation added below whenever ID is mapped into
            // FirmenAdressen or PersonenAdressen rather than into this type's own table.
            var idOverrides = new StoreObjectDictionary<RuntimeRelationalPropertyOverrides>();
            var idOverridesTable_Table_table_0_0_0  = new RuntimeRelationalPropertyOverrides(
                iD,
                StoreObjectIdentifier.Table("FirmenAdressen", "QBASE"),
                false, null);
            // The dictionary key and the identifier inside the override must name the same table
            // and schema; otherwise the entry is filed under one table while describing another.
            idOverrides.Add(StoreObjectIdentifier.Table("FirmenAdressen", "QBASE"), idOverridesTable_Table_table_0_0_0);
            var idOverridesTable_Table_table_1_0_1  = new RuntimeRelationalPropertyOverrides(
                iD,
                StoreObjectIdentifier.Table("PersonenAdressen", "QBASE"),
                false, null);
            idOverrides.Add(StoreObjectIdentifier.Table("PersonenAdressen", "QBASE"), idOverridesTable_Table_table_1_0_1);
            // Without this annotation the two overrides above are never attached to ID and so have
            // no effect.
            iD.AddAnnotation("Relational:RelationalOverrides", idOverrides);
            // IdentityColumn makes ID an IDENTITY column in SQL Server, which supplies the values
            // that ValueGenerated.OnAdd expects on insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PreferField lets EF read and write the auto-property backing field directly and skip
            // the setter. maxLength 255 caps the column size. No nullable argument is passed, so
            // the parameter's default applies.
            var anzeigename = runtimeEntityType.AddProperty(
                "Anzeigename",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("Anzeigename", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<Anzeigename>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 255);
            // None keeps SQL Server from treating this column as store-generated. Every non-key
            // property below gets the same annotation.
            anzeigename.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BundeslandID is nullable, which is what lets CreateForeignKey1 declare its
            // relationship as optional.
            var bundeslandID = runtimeEntityType.AddProperty(
                "BundeslandID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("BundeslandID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<BundeslandID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            bundeslandID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<Eigenschaften>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both boolean flags are non-nullable with sentinel false, so false is the value EF
            // regards as "not set" for these columns.
            var istHauptanschrift = runtimeEntityType.AddProperty(
                "IstHauptanschrift",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("IstHauptanschrift", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<IstHauptanschrift>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            istHauptanschrift.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istKorrespondenzanschrift = runtimeEntityType.AddProperty(
                "IstKorrespondenzanschrift",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("IstKorrespondenzanschrift", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<IstKorrespondenzanschrift>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            istKorrespondenzanschrift.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LandID is nullable like BundeslandID and serves as the dependent column for
            // CreateForeignKey2.
            var landID = runtimeEntityType.AddProperty(
                "LandID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("LandID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<LandID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            landID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var rechnungSchnittstellenArt = runtimeEntityType.AddProperty(
                "RechnungSchnittstellenArt",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("RechnungSchnittstellenArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<RechnungSchnittstellenArt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            rechnungSchnittstellenArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 limits this optional text column, and null stays allowed.
            var rechnungSchnittstellenVersion = runtimeEntityType.AddProperty(
                "RechnungSchnittstellenVersion",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("RechnungSchnittstellenVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<RechnungSchnittstellenVersion>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            rechnungSchnittstellenVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key on ID alone identifies each tracked instance; two tracked entities with the
            // same ID conflict in one context.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // These indexes cover the two foreign-key columns, so lookups of addresses by state or
            // country can use them.
            var index = runtimeEntityType.AddIndex(
                new[] { bundeslandID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { landID });

            // The caller keeps this instance, because the foreign-key methods and
            // CreateAnnotations all take it as their argument.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AdressenBase.BundeslandID to the ID key of principalEntityType and returns the new
        /// foreign key. Both entity types must already hold those properties and that key, so
        /// Create must run for both before this call.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull means that deleting a Bundeslaender row nulls BundeslandID on
            // dependents EF is tracking, but does not ask the database to cascade. required false
            // matches the nullable int? column, so an address can exist without a state.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BundeslandID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            // This is the reference from the address to its single Bundeslaender row. It is not
            // loaded eagerly, but lazy loading is allowed when the context is set up for it.
            var bundesland = declaringEntityType.AddNavigation("Bundesland",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Bundeslaender),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("Bundesland", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<Bundesland>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                propertyAccessMode:PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This is the inverse side, a List of addresses on Bundeslaender that shares the same
            // foreign key. Both navigations must be registered on the same runtimeForeignKey so
            // that EF keeps the two ends in step.
            var adressenBase = principalEntityType.AddNavigation("AdressenBase",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AdressenBase>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetProperty("AdressenBase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Bundeslaender).GetField("<AdressenBase>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                propertyAccessMode:PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for LandID and the Laender principal. Both types
        /// must already exist in the model when this runs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is again optional with ClientSetNull, so removing a Laender row
            // clears LandID only on tracked addresses.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LandID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            // This is the reference from the address to its Laender row, with lazy loading allowed
            // and no eager load.
            var land = declaringEntityType.AddNavigation("Land",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Laender),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("Land", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<Land>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                propertyAccessMode:PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This is the inverse collection on Laender. Laender and Bundeslaender each expose a
            // navigation named AdressenBase, and this is allowed because each one belongs to a
            // different principal type.
            var adressenBase = principalEntityType.AddNavigation("AdressenBase",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AdressenBase>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetProperty("AdressenBase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Laender).GetField("<AdressenBase>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic| BindingFlags.DeclaredOnly),
                propertyAccessMode:PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the type. It only adds annotations, so it can run once
        /// the type exists, but the mapping is incomplete until it has run.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query and view name mean the type is read from its table
            // only, not from a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Under TPT, AdressenBase columns stay in this table while each subtype keeps its own
            // columns in a separate table joined on ID, which is why ID carries the per-table
            // overrides above.
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the QBASE schema, this places the base rows in QBASE.AdressenBase.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AdressenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider saves changes to this table without an OUTPUT
            // clause and reads generated values such as ID by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
