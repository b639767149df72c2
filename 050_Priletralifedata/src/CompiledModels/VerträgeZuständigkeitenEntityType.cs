/*
 * Builds the runtime Entity Framework Core metadata for the VerträgeZuständigkeiten entity, which
 * ties a contract version to an optional person. Create registers the type with its four scalar
 * properties and two indexes. The three CreateForeignKey methods then attach relationships to an
 * ID-keyed principal, to PersonenBase and to Verträge, adding navigations on both ends where
 * present. Those methods look properties up by name, so they must run after Create and after the
 * principal types have their keys; CreateAnnotations then fixes the table mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class VerträgeZuständigkeitenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts are capacity hints that match what this class adds: four properties here,
            // two navigations on this type (Person and Vertrag), three foreign keys and two
            // indexes. Keep them in step when adding or removing members.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VerträgeZuständigkeiten",
                typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten),
                baseEntityType,
                discriminatorValue: "VerträgeZuständigkeiten",
                propertyCount: 4,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // PersonID is int? with sentinel null, so a row without a person stores NULL. Each
            // property binds to its auto-property backing field, so EF can read and write the
            // value without going through the setter.
            var pERSONID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // ValueGenerationStrategy None keeps SQL Server from treating this int column as an
            // identity column; the same holds for the other three properties.
            pERSONID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The non-nullable int keys use sentinel 0, the CLR default, so EF treats 0 as "not
            // set" rather than as a real version or contract number.
            var vERTRAGVERSION = runtimeEntityType.AddProperty(
                "VertragVersion",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetProperty("VertragVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetField("<VertragVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            vERTRAGVERSION.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vERTRAGSNR = runtimeEntityType.AddProperty(
                "VertragVertragsNr",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetProperty("VertragVertragsNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetField("<VertragVertragsNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            vERTRAGSNR.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The bool sentinel is false, its CLR default, following the same pattern as the int
            // properties.
            var vERTRAGSBESTANDTEIL = runtimeEntityType.AddProperty(
                "Vertragsbestandteil",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetProperty("Vertragsbestandteil", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetField("<Vertragsbestandteil>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            vERTRAGSBESTANDTEIL.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column index on PersonID backs lookups through the optional person
            // relationship created in CreateForeignKey2.
            var index = runtimeEntityType.AddIndex(
                new[] { pERSONID });

            // The composite index lists VertragVertragsNr before VertragVersion, the same order as
            // the foreign key in CreateForeignKey3, so it can serve that key's joins.
            var index0 = runtimeEntityType.AddIndex(
                new[] { vERTRAGSNR, vERTRAGVERSION });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Maps this type's ID onto the principal's ID key, so both rows share one key value.
            // The required and requiredDependent flags make it a mandatory one-to-one, and Cascade
            // deletes this row with its principal. Create adds no ID property, so this lookup
            // depends on the type already having one, for example from the base entity type.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                requiredDependent: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // This link is optional because no required flag is passed. With ClientSetNull,
            // deleting a person makes EF set PersonID to null on tracked rows instead of deleting
            // them, and the database gets no cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Person is eager loaded, so queries for this entity bring in the related PersonenBase
            // automatically. These binding flags also accept a non-public property.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetProperty("Person", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // This is the inverse collection on PersonenBase, typed as List, which gathers every
            // row pointing at one person.
            var verträgeZuständigkeiten = principalEntityType.AddNavigation("VerträgeZuständigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("VerträgeZuständigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<VerträgeZuständigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The property order pairs VertragVertragsNr with VertragsNr and VertragVersion with
            // Version; swapping either list would match a number against a version. Required with
            // Cascade means a row cannot exist without its contract version and is deleted along
            // with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VertragVertragsNr"), declaringEntityType.FindProperty("VertragVersion") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("VertragsNr"), principalEntityType.FindProperty("Version") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Vertrag is eager loaded as well, so a query loads both the contract and the person
            // unless automatic includes are switched off for that query.
            var vertrag = declaringEntityType.AddNavigation("Vertrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Verträge),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetProperty("Vertrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten).GetField("<Vertrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // This is the inverse collection on Verträge that lists every row for one contract
            // version.
            var zuständigkeiten = principalEntityType.AddNavigation("Zuständigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.VerträgeZuständigkeiten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetProperty("Zuständigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetField("<Zuständigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations leave the entity mapped only to its
            // table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the VALDELOR schema; SQL is generated with that schema name, not the
            // default one.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VALDELOR");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VerträgeZuständigkeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the OUTPUT clause that the SQL Server provider would otherwise use to read
            // back values on save, so inserts and updates use a different statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
