/*
 * Builds the EF Core runtime metadata for the ProfilingTnFormulare entity, mapped to a SQL Server
 * table. Create registers the entity type with its three scalar properties and two indexes, and
 * returns it. The three CreateForeignKey methods then link it to its principal types and add
 * navigations on both ends. CreateAnnotations sets the table mapping. The foreign key methods look
 * up properties by name, so Create must run on the declaring type before any of them.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks the class as EF Core infrastructure; application code reaches
    /// this metadata through the model, not by calling these methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class ProfilingTnFormulareEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the type's member collections: propertyCount 3 matches the three
            // AddProperty calls and unnamedIndexCount 2 the two AddIndex calls. The discriminator
            // value is what EF stores and filters on to tell this type's rows apart when it shares
            // a table with other types of a hierarchy rooted at baseEntityType.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ProfilingTnFormulare",
                typeof(ProfilingTnFormulare),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                discriminatorValue: "ProfilingTnFormulare",
                propertyCount: 3,
                navigationCount: 4,
                skipNavigationCount: 0,
                servicePropertyCount: 0,
                foreignKeyCount: 3,
                unnamedIndexCount: 2,
                keyCount: 0);

            // Required text column capped at 500 characters. With PreferField, EF reads and writes
            // the auto-property's compiler-named backing field instead of the setter. Renaming the
            // property or giving it an explicit field makes that GetField lookup return null.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(ProfilingTnFormulare).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnFormulare).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: null,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // None tells the SQL Server provider to use no identity or sequence for the column;
            // the application supplies every value.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key column to ProfilingTn, wired up in CreateForeignKey2. The sentinel 0L is
            // the value EF treats as unset. Since no value is generated, a 0 left in place is
            // saved as 0 and must then match a principal ID.
            var profilTnID = runtimeEntityType.AddProperty(
                "ProfilTnID",
                typeof(long),
                propertyInfo: typeof(ProfilingTnFormulare).GetProperty("ProfilTnID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnFormulare).GetField("<ProfilTnID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0L,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            profilTnID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key column to ProfilingVorlagenFormulare, wired up in CreateForeignKey3. It
            // is an int, unlike the long ProfilTnID, so the principal's ID key must be an int as
            // well.
            var profilvorlageFormularID = runtimeEntityType.AddProperty(
                "ProfilvorlageFormularID",
                typeof(int),
                propertyInfo: typeof(ProfilingTnFormulare).GetProperty("ProfilvorlageFormularID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnFormulare).GetField("<ProfilvorlageFormularID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            profilvorlageFormularID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // One index per foreign key column, so lookups and cascade deletes from either parent
            // can seek on the column instead of scanning the table.
            var index = runtimeEntityType.AddIndex(
                new[] { profilTnID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { profilvorlageFormularID });

            return runtimeEntityType;
        }

        /// <summary>
        /// One-to-one link in which this type's own ID is also the foreign key to the principal's
        /// ID. With unique and required set, each principal row has at most one matching row here,
        /// and deleting the principal cascades to it. No navigation properties are added for this
        /// relationship.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many-to-one link: many rows here can point at the same ProfilingTn. Cascade means
            // deleting that ProfilingTn deletes all of its rows here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProfilTnID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side. It is not eager-loaded, so it stays null
            // after a query unless it is included or lazy loading fills it in.
            var profilTn = declaringEntityType.AddNavigation("ProfilTn",
                runtimeForeignKey,
                onDependent: true,
                typeof(ProfilingTn),
                propertyInfo: typeof(ProfilingTnFormulare).GetProperty("ProfilTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnFormulare).GetField("<ProfilTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Collection navigation on ProfilingTn, typed List of ProfilingTnFormulare. EF adds
            // tracked rows whose ProfilTnID matches the parent's ID to this list.
            var formulareTn = principalEntityType.AddNavigation("FormulareTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ProfilingTnFormulare>),
                propertyInfo: typeof(ProfilingTn).GetProperty("FormulareTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTn).GetField("<FormulareTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Second required many-to-one link, to ProfilingVorlagenFormulare. Because both this
            // and CreateForeignKey2 cascade, a row here is deleted when either of its two parents
            // is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProfilvorlageFormularID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation to the template form; like ProfilTn, it is loaded only on
            // include or lazily.
            var profilvorlageFormular = declaringEntityType.AddNavigation("ProfilvorlageFormular",
                runtimeForeignKey,
                onDependent: true,
                typeof(ProfilingVorlagenFormulare),
                propertyInfo: typeof(ProfilingTnFormulare).GetProperty("ProfilvorlageFormular", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnFormulare).GetField("<ProfilvorlageFormular>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // ProfilingVorlagenFormulare also has a collection named FormulareTn. It is a separate
            // property on a separate class, so it does not clash with the one on ProfilingTn.
            var formulareTn = principalEntityType.AddNavigation("FormulareTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ProfilingTnFormulare>),
                propertyInfo: typeof(ProfilingVorlagenFormulare).GetProperty("FormulareTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingVorlagenFormulare).GetField("<FormulareTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null relational annotations clear any default mapping to a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Maps the entity to the table ZALLELIO.ProfilingTnFormulare. The null function, query
            // and view annotations mean the entity is bound to that table only.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ProfilingTnFormulare");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off, the SQL Server provider reads back store-set values in a
            // different way, not through OUTPUT in INSERT and UPDATE statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
