/*
 * Builds the runtime Entity Framework Core metadata for MedDatDiagnosen: its properties, index,
 * relationships and table mapping. Create registers the entity type with four scalar properties
 * and one index. It must run before the foreign-key methods, because they look those properties up
 * by name. CreateForeignKey1 ties the type's ID to a principal's ID one-to-one, and
 * CreateForeignKey2 links MedDatTeilnehmerID to a principal's PersonId key and wires the
 * navigations on both sides. CreateAnnotations maps the type to its SQL Server table.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Microsoft.EntityFrameworkCore.SqlServer.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class MedDatDiagnosenEntityType
    {
        /// <summary>
        /// Registers the entity type in the model. The counts passed up front must match what this
        /// class adds: four properties, one navigation, two foreign keys and one unnamed index.
        /// keyCount is 0 because no key is declared here, so the ID property that CreateForeignKey1
        /// looks up can only be found through baseEntityType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MedDatDiagnosen",
                typeof(MedDatDiagnosen),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                discriminatorValue: "MedDatDiagnosen",
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 0);

            // Nullable free text with no maximum length in the model. PreferField makes EF read
            // and write the compiler-generated backing field instead of calling the property
            // accessors.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(MedDatDiagnosen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatDiagnosen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Strategy None on each property here keeps SQL Server from generating values, such as
            // IDENTITY, for these columns.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Without nullable: true this string is required, and maxLength 256 bounds the column
            // length.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(MedDatDiagnosen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatDiagnosen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 256,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A sentinel of 0 means EF treats the int default 0 as the unset value for this
            // property.
            var erkrankungsart = runtimeEntityType.AddProperty(
                "Erkrankungsart",
                typeof(int),
                propertyInfo: typeof(MedDatDiagnosen).GetProperty("Erkrankungsart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatDiagnosen).GetField("<Erkrankungsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            erkrankungsart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign-key column pointing at the principal's PersonId (see CreateForeignKey2). It
            // is never store-generated, so callers must set it.
            var medDatTeilnehmerID = runtimeEntityType.AddProperty(
                "MedDatTeilnehmerID",
                typeof(int),
                propertyInfo: typeof(MedDatDiagnosen).GetProperty("MedDatTeilnehmerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatDiagnosen).GetField("<MedDatTeilnehmerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            medDatTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unnamed index on the foreign-key column, counted in unnamedIndexCount, which
            // supports lookups and joins by MedDatTeilnehmerID.
            var index0 = runtimeEntityType.AddIndex(
                new[] { medDatTeilnehmerID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Makes this type's ID a required, unique reference to the principal's ID key, so each
        /// dependent row matches exactly one principal row and a principal has at most one
        /// dependent. Restrict stops deleting a principal while a dependent exists. FindKey needs
        /// the principal's ID key to exist already, so the principal type must be built first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Non-unique link from MedDatTeilnehmerID to the principal's PersonId key, so one
        /// principal can have many rows here. Restrict blocks deleting a principal that still has
        /// rows. The principal must already define a key on PersonId for FindKey to succeed.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MedDatTeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PersonId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // Reference navigation on the dependent side. FieldDuringConstruction sets the backing
            // field while EF materializes entities and uses the property accessors otherwise.
            var medDat = declaringEntityType.AddNavigation("MedDat",
                runtimeForeignKey,
                onDependent: true,
                typeof(MedDat),
                propertyInfo: typeof(MedDatDiagnosen).GetProperty("MedDat", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatDiagnosen).GetField("<MedDat>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // Inverse collection on MedDat, typed as List<MedDatDiagnosen>. For example, a MedDat
            // with PersonId 7 collects every loaded row whose MedDatTeilnehmerID is 7.
            var diagnosen = principalEntityType.AddNavigation("Diagnosen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<MedDatDiagnosen>),
                propertyInfo: typeof(MedDat).GetProperty("Diagnosen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDat).GetField("<Diagnosen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational and SQL Server annotations that decide where the type is stored and
        /// how saves are issued.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations leave the type mapped only to the
            // table, not to a function, query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, so raw SQL must qualify it as
            // ZALLELIO.MedDatDiagnosen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MedDatDiagnosen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves for this table do not use an OUTPUT clause to return
            // values from inserts and updates.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
