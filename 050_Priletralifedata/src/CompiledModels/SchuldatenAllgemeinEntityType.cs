/*
 * Builds the Entity Framework Core runtime metadata for the SchuldatenAllgemein entity: five
 * column properties, one index, two required cascading foreign keys with their navigations, and
 * the annotations that map it to a SQL Server table. Create registers the entity type and its
 * properties on the RuntimeModel. The foreign-key methods then look up properties and keys by
 * name, so they must run after Create for this type and after the principal types have their keys.
 * CreateForeignKey2 also adds the navigation pair linking each row to one Schuldaten and each
 * Schuldaten to a list of these rows.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods; no instance is ever created or stores state.
    /// </summary>
    [EntityFrameworkInternal]
    public class SchuldatenAllgemeinEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The presized counts agree with the calls below: five AddProperty calls, one
            // navigation on this type (Allgemein is added to the principal), two foreign-key
            // methods and one AddIndex; the discriminator value is the string that marks rows of
            // this type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SchuldatenAllgemein",
                typeof(EntityClasses.SchuldatenAllgemein),
                baseEntityType,
                discriminatorValue: "SchuldatenAllgemein",
                propertyCount: 5,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // The field is the auto-property backing field, so EF can read and write it without
            // going through the property; nullable with maxLength 50 caps the column at 50
            // characters.
            var abschlussklasse = runtimeEntityType.AddProperty(
                "Abschlussklasse",
                typeof(string),
                propertyInfo: typeof(EntityClasses.SchuldatenAllgemein).GetProperty("Abschlussklasse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityClasses.SchuldatenAllgemein).GetField("<Abschlussklasse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            // None keeps SQL Server from generating values for this column; every value comes from
            // the application.
            abschlussklasse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as Abschlussklasse but with a 200-character limit.
            var gruppe = runtimeEntityType.AddProperty(
                "Gruppe",
                typeof(string),
                propertyInfo: typeof(EntityClasses.SchuldatenAllgemein).GetProperty("Gruppe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityClasses.SchuldatenAllgemein).GetField("<Gruppe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            gruppe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var klasse = runtimeEntityType.AddProperty(
                "Klasse",
                typeof(string),
                propertyInfo: typeof(EntityClasses.SchuldatenAllgemein).GetProperty("Klasse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityClasses.SchuldatenAllgemein).GetField("<Klasse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            klasse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lehrer = runtimeEntityType.AddProperty(
                "Lehrer",
                typeof(string),
                propertyInfo: typeof(EntityClasses.SchuldatenAllgemein).GetProperty("Lehrer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityClasses.SchuldatenAllgemein).GetField("<Lehrer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            lehrer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the string columns this int is not nullable; sentinel 0 means a value of 0 is
            // read as not set.
            var schuldatenTeilnehmerID = runtimeEntityType.AddProperty(
                "SchuldatenTeilnehmerID",
                typeof(int),
                propertyInfo: typeof(EntityClasses.SchuldatenAllgemein).GetProperty("SchuldatenTeilnehmerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityClasses.SchuldatenAllgemein).GetField("<SchuldatenTeilnehmerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            schuldatenTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-unique because many rows may share one SchuldatenTeilnehmerID; the index serves
            // lookups through the second foreign key.
            var fKSchuldatenAllgemeinTeilnehmerSchuldatenAllgemein = runtimeEntityType.AddIndex(
                new[] { schuldatenTeilnehmerID },
                unique: false);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty also finds properties inherited from a base type, so ID need not be
            // declared in Create; this key ties each row's ID to the principal's ID key,
            // one-to-one by key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Cascade plus required means deleting the principal row deletes this row, and a row
            // without a matching principal is invalid.
            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindKey returns a key only if the principal already defines one exactly on
            // TeilnehmerID, so that key must be built before this call.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SchuldatenTeilnehmerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnehmerID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true makes this the single-valued reference from a SchuldatenAllgemein
            // to its one Schuldaten.
            var schuldaten = declaringEntityType.AddNavigation("Schuldaten",
                runtimeForeignKey,
                onDependent: true,
                typeof(EntityClasses.Schuldaten),
                propertyInfo: typeof(EntityClasses.SchuldatenAllgemein).GetProperty("Schuldaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityClasses.SchuldatenAllgemein).GetField("<Schuldaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse side sits on Schuldaten as a List, so one Schuldaten holds any number of
            // SchuldatenAllgemein rows, matching the non-unique index.
            var allgemein = principalEntityType.AddNavigation("Allgemein",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<EntityClasses.SchuldatenAllgemein>),
                propertyInfo: typeof(EntityClasses.Schuldaten).GetProperty("Allgemein", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityClasses.Schuldaten).GetField("<Allgemein>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view settings leave the entity mapped only to the table
            // named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the fixed ZALLELIO schema. Renaming the schema here without changing
            // the database breaks every query on this entity.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name and schema together give the mapped table ZALLELIO.SchuldatenAllgemein.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SchuldatenAllgemein");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF does not use an OUTPUT clause when saving changes to this table and
            // reads back values with a different statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
