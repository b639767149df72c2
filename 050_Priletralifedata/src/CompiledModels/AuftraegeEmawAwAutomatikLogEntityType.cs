/*
 * Builds the Entity Framework Core runtime metadata for the AuftraegeEmawAwAutomatikLog entity:
 * seven scalar properties, a primary key, an index, a required link to Auftraege and its SQL
 * Server table mapping. Create registers the entity type and its columns on a RuntimeModel.
 * CreateForeignKey1 needs both this type and the Auftraege type to exist already, because it looks
 * up AuftragID here and ID on the principal by name. CreateAnnotations then attaches the table,
 * schema and insert settings. Each property is bound by reflection to a public property and its
 * auto-property backing field, so renaming one, or turning it into a non-auto property, makes
 * those lookups return null.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using System.Diagnostics.CodeAnalysis;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class AuftraegeEmawAwAutomatikLogEntityType
    {
        /// <summary>
        /// Registers the entity type and its columns, and returns it so the caller can pass it to
        /// CreateForeignKey1 and CreateAnnotations; baseEntityType defaults to null, which makes
        /// this a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts must match what is added to this type: seven AddProperty calls, one key
            // and one index here, plus the one foreign key and the one dependent-side navigation
            // that CreateForeignKey1 adds later.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeEmawAwAutomatikLog",
                typeof(AuftraegeEmawAwAutomatikLog),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                derivedTypesCount: 0,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is generated on add, and sentinel 0 marks an unset value, so an entity with ID 0
            // gets its key from the database; PropertySaveBehavior.Throw makes any change to ID
            // after it has been saved raise an exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server identity column, so the database assigns
            // increasing values on insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var alterWert = runtimeEntityType.AddProperty(
                "AlterWert",
                typeof(bool),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("AlterWert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<AlterWert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            // Strategy None means the database never generates this column; every value comes from
            // the entity, and the same holds for the other non-key columns below.
            alterWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuftragID carries the foreign key to Auftraege that CreateForeignKey1 sets up;
            // sentinel 0 is its unset value.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Grund is the only reference-type column and has no sentinel; maxLength 250 limits
            // the column length.
            var grund = runtimeEntityType.AddProperty(
                "Grund",
                typeof(string),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("Grund", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<Grund>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250);
            grund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istAutosendAw = runtimeEntityType.AddProperty(
                "IstAutosendAw",
                typeof(bool),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("IstAutosendAw", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<IstAutosendAw>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            istAutosendAw.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istAutosendWfz = runtimeEntityType.AddProperty(
                "IstAutosendWfz",
                typeof(bool),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("IstAutosendWfz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<IstAutosendWfz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            istAutosendWfz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var neuerWert = runtimeEntityType.AddProperty(
                "NeuerWert",
                typeof(bool),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("NeuerWert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<NeuerWert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            neuerWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The single unnamed index covers AuftragID, the foreign key column, and matches
            // unnamedIndexCount 1 above.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links each log row to one Auftraege row and wires navigations on both sides; both entity
        /// types must already be built by their Create methods, otherwise FindProperty or FindKey
        /// finds nothing.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade deletes an Auftraege row's log rows along with it. Required true means every
            // log row must reference an Auftraege key. Unique false allows many log rows per
            // order, for example three rows all holding AuftragID 42.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // The Auftrag reference lives on the dependent, so loading a log row can populate the
            // Auftraege it belongs to.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AuftraegeEmawAwAutomatikLog).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawAwAutomatikLog).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Auftraege is declared as List of log entries and is bound
            // to that class's AwAutomatikLog auto-property.
            var awAutomatikLog = principalEntityType.AddNavigation("AwAutomatikLog",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AuftraegeEmawAwAutomatikLog>),
                propertyInfo: typeof(Auftraege).GetProperty("AwAutomatikLog", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<AwAutomatikLog>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Applies the relational mapping after Create, so the annotations land on the already
        /// registered entity type.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query, view and view schema annotations leave the entity mapped only
            // to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is EMAW.AuftraegeEmawAwAutomatikLog, which is where the relational
            // provider sends this type's queries and updates.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeEmawAwAutomatikLog");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False stops SQL Server inserts from returning the identity value through an OUTPUT
            // clause; the new ID is read back by a separate step in the same batch instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
