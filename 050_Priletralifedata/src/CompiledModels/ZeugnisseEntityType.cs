/*
 * Describes the Zeugnisse entity to Entity Framework Core as runtime model metadata, so the model
 * can be built without scanning the class at startup. Create registers the entity type with its
 * five scalar properties and two indexes. The three CreateForeignKey methods then look those
 * properties up by name, so Create must run first, and the principal entity types must already
 * have their ID keys. CreateForeignKey2 and CreateForeignKey3 also wire navigations in both
 * directions. CreateAnnotations maps the type to a SQL Server table and fixes how saves are
 * issued.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class ZeugnisseEntityType
    {
        /// <summary>
        /// Returns the registered type so that the foreign key and annotation methods can take it
        /// as their declaringEntityType or runtimeEntityType argument.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments say up front how many properties, navigations, foreign keys and
            // unnamed indexes belong to this type; propertyCount 5 and unnamedIndexCount 2 match
            // the calls below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Zeugnisse",
                typeof(Zeugnisse),
                baseEntityType,
                discriminatorValue: "Zeugnisse",
                derivedTypesCount: 0,
                propertyCount: 5,
                navigationCount: 4,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Each property is given both its public property and its auto-property backing field,
            // so EF Core can read and write the value directly through the field.
            var ausstellungsdatum = runtimeEntityType.AddProperty(
                "Ausstellungsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(Zeugnisse).GetProperty("Ausstellungsdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<Ausstellungsdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // A strategy of None on every column means SQL Server creates no identity values for
            // them, and the application supplies each value itself.
            ausstellungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Zeugnisse).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable because a certificate may have no institute; the optional foreign key in
            // CreateForeignKey2 relies on this.
            var institutID = runtimeEntityType.AddProperty(
                "InstitutID",
                typeof(int?),
                propertyInfo: typeof(Zeugnisse).GetProperty("InstitutID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<InstitutID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            institutID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable and with sentinel 0, so an unset value of 0 is read as "not assigned"
            // instead of as a real key into Teilnahmeverlauf.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Zeugnisse).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 100 bounds the column, so names longer than 100 characters cannot be
            // stored in it.
            var zeugnisname = runtimeEntityType.AddProperty(
                "Zeugnisname",
                typeof(string),
                propertyInfo: typeof(Zeugnisse).GetProperty("Zeugnisname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<Zeugnisname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            zeugnisname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unnamed indexes on the two foreign key columns support joins and the lookup of
            // dependents when a principal row is deleted.
            var index = runtimeEntityType.AddIndex(
                new[] { institutID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the declaring type's own ID to the principal's ID key, with required and unique
        /// set, which gives a one-to-one relationship; no navigation is added, so it can only be
        /// followed through the key values.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With Cascade, deleting the principal row also deletes the dependent row that shares
            // its ID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull plus required false: when a tracked Kontakte is deleted, EF Core sets
            // InstitutID to null on the loaded Zeugnisse in memory, and the database itself
            // cascades nothing.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstitutID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            // onDependent true puts the Institut reference on Zeugnisse, the side that holds the
            // InstitutID foreign key.
            var institut = declaringEntityType.AddNavigation("Institut",
                runtimeForeignKey,
                onDependent: true,
                typeof(Kontakte),
                propertyInfo: typeof(Zeugnisse).GetProperty("Institut", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<Institut>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection is Kontakte.Zeugnisse, a List<Zeugnisse>, so one contact can
            // be the institute for many certificates.
            var zeugnisse = principalEntityType.AddNavigation("Zeugnisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Zeugnisse>),
                propertyInfo: typeof(Kontakte).GetProperty("Zeugnisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Kontakte).GetField("<Zeugnisse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required and Cascade: every certificate must belong to a Teilnahmeverlauf, and
            // deleting that Teilnahmeverlauf deletes its certificates with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnahmeverlauf),
                propertyInfo: typeof(Zeugnisse).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Teilnahmeverlauf.Zeugnisse is bound to the same foreign key, so adding a certificate
            // to this list and setting its Teilnahmeverlauf reference describe the same
            // relationship.
            var zeugnisse0 = principalEntityType.AddNavigation("Zeugnisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Zeugnisse>),
                propertyInfo: typeof(Teilnahmeverlauf).GetProperty("Zeugnisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Teilnahmeverlauf).GetField("<Zeugnisse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations mean the type is read and written only
            // through its table, never through a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema rather than the default one. Queries and
            // migrations must use ZALLELIO.Zeugnisse.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name repeats the entity name, together with the ZALLELIO schema set above.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Zeugnisse");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SQL Server saves for this table fetch any
            // database-set values by a separate read, which also works when the table has
            // triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
