/*
 * Registers the Fälle entity in an EF Core runtime model and maps it to the QBASE.Fälle table.
 * Create adds Fallbezeichnung and MandantID plus an index on MandantID, but declares no ID
 * property and no key of its own. CreateForeignKey1 links the entity's ID one-to-one to a
 * principal's ID. CreateForeignKey2 links MandantID to Mandanten and wires both navigations. All
 * later calls look up properties by name on the type Create returns, so Create must run first.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data.EntityClasses;


#pragma warning disable 219, 612, 618
#nullable disable annotations

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class FälleEntityType
    {
        /// <summary>
        /// baseEntityType is passed through to AddEntityType; the properties Create adds sit next
        /// to whatever that base type supplies.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Unlike Funktionen, this call passes "Fälle" in one of its positional arguments and
            // different trailing counts.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Fälle",
                typeof(Fälle),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                "Fälle",
                0,
                2,
                0,
                2,
                0,
                0,
                2,
                1,
                0,
                0,
                0);

            // Required because it is not marked nullable; values are capped at 200 characters.
            var fallbezeichnung = runtimeEntityType.AddProperty(
                "Fallbezeichnung",
                typeof(string),
                typeof(Fälle).GetProperty("Fallbezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Fälle).GetField("<Fallbezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                maxLength: 200);
            fallbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0, so a MandantID of 0 is treated as not set.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                typeof(Fälle).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Fälle).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An unnamed index on MandantID, which supports lookups of all Fälle for one Mandant
            // through the foreign key from CreateForeignKey2.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Create adds no ID, so the lookup of "ID" here depends on the declaring type already
        /// exposing one, for example through the base type passed to Create.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Unique, required and cascading, so each row has exactly one principal row with the
            // same ID, and deleting the principal also deletes it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The principal must be the Mandanten entity type, because the reverse navigation below is
        /// read from Mandanten's CLR type by reflection.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many-to-one: several Fälle share a MandantID, and deleting a Mandant cascades to all
            // of its Fälle.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // The reference from each Fall to its Mandant, read through the compiler backing field
            // and not loaded automatically.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                typeof(Fälle).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Fälle).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The reverse collection on Mandanten is typed List<Fälle>; the same foreign key links
            // it to the Mandant reference above.
            var fälle = principalEntityType.AddNavigation("Fälle",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Fälle>),
                typeof(Mandanten).GetProperty("Fälle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(Mandanten).GetField("<Fälle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Run this after Create; it sets the schema and table only, while the keys and navigations
        /// come from the CreateForeignKey methods.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // This table is in the QBASE schema, whereas Funktionen is in QCLUB.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Fälle");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Saves to this table do not use an OUTPUT clause to read back values from SQL Server.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
