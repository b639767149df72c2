/*
 * Describes the ProfilingTn entity to the EF Core runtime model. Create registers the type, its
 * three mapped properties and one index per foreign-key column. The three CreateForeignKey methods
 * then link the dependent's columns to the principal's ID key by looking properties up by name, so
 * Create must already have run for both types. CreateAnnotations then fixes the table mapping.
 * Properties and navigations reach the entity's auto-properties through backing fields found by
 * reflection, and the same names must exist on the entity classes.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds no state. Every member is static and acts only on the metadata objects passed in, so
    /// the caller owns the model and decides the order of calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class ProfilingTnEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's metadata collections up front. The discriminator value
            // tags rows of this type when it shares a table with other types in a hierarchy headed
            // by baseEntityType.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ProfilingTn",
                typeof(global::Priletra.life.data.EntityClasses.ProfilingTn),
                baseEntityType,
            discriminatorValue: "ProfilingTn",
            propertyCount: 3,
            navigationCount: 4,
            foreignKeyCount: 3,
            unnamedIndexCount: 2);

            // Bezeichnung gets no sentinel, because for a string the CLR default null already
            // marks an unset value.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // None keeps SQL Server from treating this column as an identity column, so its value
            // always comes from the application.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sentinel 0 is the value EF reads as "not set". A new ProfilingTn whose
            // ProfilvorlageID is still 0 counts as having no value yet, rather than pointing at a
            // principal with ID 0.
            var profilvorlageID = runtimeEntityType.AddProperty(
                "ProfilvorlageID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetProperty("ProfilvorlageID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetField("<ProfilvorlageID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);

            // With no identity strategy, the ID must be set by the application or taken from a
            // tracked Profilvorlage when changes are saved.
            profilvorlageID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);

            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unnamed indexes, one on each foreign-key column, so the dependents of a given
            // principal can be found without a table scan.
            var index = runtimeEntityType.AddIndex(
                new[] { profilvorlageID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // Foreign keys and annotations are added later by the other methods, which receive
            // this instance back from the caller.
            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links the dependent's own ID to the principal's ID, so each ProfilingTn row needs a
            // principal row with the same key. requiredDependent true and the absence of
            // navigations set this key apart from the other two. The null-forgiving lookups do no
            // checking, so both types must already expose an ID property and a key on it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true,
                requiredDependent: true,
                unique: false);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique false lets many ProfilingTn rows point at one ProfilingVorlagen row.
            // ClientSetNull means the database adds no cascade, and EF deals with tracked
            // dependents on the client when a principal is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProfilvorlageID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true,
                requiredDependent: false,
                unique: false);

            // The reference navigation sits on the dependent and uses the same foreign key as the
            // inverse collection added next. This pairing lets EF keep Profilvorlage and
            // ProfilvorlageID in step.
            var profilvorlage = declaringEntityType.AddNavigation("Profilvorlage",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetProperty("Profilvorlage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetField("<Profilvorlage>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection is declared as List of ProfilingTn and lives on
            // ProfilingVorlagen. Its property and backing field are therefore looked up on that
            // class, not on ProfilingTn.
            var profilingTn = principalEntityType.AddNavigation("ProfilingTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ProfilingTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagen).GetProperty("ProfilingTn", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagen).GetField("<ProfilingTn>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same pattern as CreateForeignKey2: many ProfilingTn rows per Teilnahmeverlauf, no
            // database cascade, and the principal side does not have to have dependents.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true,
                requiredDependent: false,
                unique: false);

            // The Teilnahmeverlauf reference on the dependent is paired with the Profiling
            // collection on the principal through this one foreign key.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTn).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection is named Profiling rather than after the entity, so renaming
            // either end means changing the name here and on the Teilnahmeverlauf class.
            var profiling = principalEntityType.AddNavigation("Profiling",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ProfilingTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Profiling", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Profiling>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Schema and table name fix where the rows live. The null function, query and view entries
        /// state that this type maps only to the table ZALLELIO.ProfilingTn.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ProfilingTn");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Disabling the OUTPUT clause makes SQL Server saves for this table read back values
            // without it, a form that still works when the table has triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
