/*
 * Describes the vaccination-record entity to Entity Framework Core as prebuilt runtime metadata,
 * so the model is not discovered by reflection at startup. Create registers the type with its six
 * scalar properties and two indexes, and returns the RuntimeEntityType that the other methods then
 * extend. The three foreign-key methods look up columns by name on that type, so they only work
 * after Create has run and after each principal type has its key. CreateAnnotations adds the table
 * and schema mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using EntityClasses = Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class MedDatImpfungenEntityType
    {
        /// <summary>
        /// AddEntityType takes counts that match what this class adds: six AddProperty calls, two
        /// unnamed AddIndex calls, three foreign keys and two navigations declared on this type
        /// (MedDat and Mitarbeiter). Update these numbers whenever a member is added or removed.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MedDatImpfungen",
                typeof(EntityClasses.MedDatImpfungen),
                baseEntityType,
                discriminatorValue: "MedDatImpfungen",
                propertyCount: 6,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Each property is bound both to its public getter/setter and to the
            // compiler-generated "<Name>k__BackingField", so EF can set values without calling the
            // setter. Because of DeclaredOnly, a property or field moved to a base class would no
            // longer be found, and GetProperty or GetField would return null.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The None strategy means SQL Server generates no value for this column, such as an
            // identity. The same annotation is repeated on every property below.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The maxLength of 100 limits the Bezeichnung column. For example, writing a
            // 101-character string to a column created from this model would fail at the database.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 100);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This column is non-nullable and has a sentinel of 0, the int default. EF therefore
            // treats 0 as "not set", so a new row still holding 0 looks like it has no value
            // assigned.
            var medDatTeilnehmerId = runtimeEntityType.AddProperty(
                "MedDatTeilnehmerID",
                typeof(int),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("MedDatTeilnehmerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<MedDatTeilnehmerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            medDatTeilnehmerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MitarbeiterID is an int?, so a vaccination record can exist without a linked
            // Mitarbeiter. This matches the optional relationship that CreateForeignKey3 builds.
            var mitarbeiterId = runtimeEntityType.AddProperty(
                "MitarbeiterID",
                typeof(int?),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("MitarbeiterID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<MitarbeiterID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            mitarbeiterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var schutzBis = runtimeEntityType.AddProperty(
                "SchutzBis",
                typeof(DateTime?),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("SchutzBis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<SchutzBis>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            schutzBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is DateTime's default value, 0001-01-01, with Unspecified kind. EF
            // reads a VerabreichtAm equal to it as unset, just as it reads 0 for
            // MedDatTeilnehmerID.
            var verabreichtAm = runtimeEntityType.AddProperty(
                "VerabreichtAm",
                typeof(DateTime),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("VerabreichtAm", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<VerabreichtAm>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            verabreichtAm.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The two indexes cover the same columns that CreateForeignKey2 and CreateForeignKey3
            // use as foreign keys. This speeds up joins and cascade lookups on those columns.
            var index = runtimeEntityType.AddIndex(
                new[] { medDatTeilnehmerId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { mitarbeiterId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's "ID" to the principal's "ID" key. The link is unique and required, so
        /// each principal row has at most one matching row here, and the two rows share the same
        /// key value. Cascade delete removes this row when the principal row is deleted. No
        /// navigation properties are attached to this relationship. The "!" only silences nullable
        /// warnings; FindKey can still return null at runtime.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }!),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Builds a required many-to-one link from MedDatTeilnehmerID to the principal's key on
        /// "PersonId". Because it is not marked unique, one principal row can have many vaccination
        /// rows. Cascade delete removes all of them when that principal row is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MedDatTeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PersonId") }!),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation on the dependent side (onDependent: true) gives each vaccination a
            // single reference to its MedDat. It must use the same RuntimeForeignKey as the
            // collection added next, so that EF treats the two as the two ends of one
            // relationship.
            var med_Dat = declaringEntityType.AddNavigation("MedDat",
                runtimeForeignKey,
                onDependent: true,
                typeof(EntityClasses.MedDat),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("MedDat", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<MedDat>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse navigation is a List on MedDat. Its type here must match the declared
            // type of the Impfungen property for the binding to work.
            var impfungen = principalEntityType.AddNavigation("Impfungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<EntityClasses.MedDatImpfungen>),
                propertyInfo: typeof(EntityClasses.MedDat).GetProperty("Impfungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDat).GetField("<Impfungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The MitarbeiterID relationship passes no required, unique or deleteBehavior arguments.
        /// It is therefore optional and many-to-one, and it relies on AddForeignKey's default
        /// delete behavior instead of cascade.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitarbeiterID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }!),
                principalEntityType);

            // The Mitarbeiter reference and the MedDatImpfungen list on Mitarbeiter are the two
            // ends of the same foreign key. Renaming either property means changing both the name
            // string and the backing-field string in the matching call.
            var mitarbeiter = declaringEntityType.AddNavigation("Mitarbeiter",
                runtimeForeignKey,
                onDependent: true,
                typeof(EntityClasses.Mitarbeiter),
                propertyInfo: typeof(EntityClasses.MedDatImpfungen).GetProperty("Mitarbeiter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.MedDatImpfungen).GetField("<Mitarbeiter>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            var medDatImpfungen = principalEntityType.AddNavigation("MedDatImpfungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<EntityClasses.MedDatImpfungen>),
                propertyInfo: typeof(EntityClasses.Mitarbeiter).GetProperty("MedDatImpfungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityClasses.Mitarbeiter).GetField("<MedDatImpfungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null FunctionName, SqlQuery, ViewName and ViewSchema values mean the entity is
        /// mapped only to the table set here, not to a function, a raw SQL query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, not dbo. Queries and migrations depend on this
            // name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name and the schema together form ZALLELIO.MedDatImpfungen, the name used
            // in generated SQL.
            runtimeEntityType.AddAnnotation("Relational:TableName", "MedDatImpfungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause set to false, the SQL Server provider does not use an OUTPUT
            // clause in INSERT, UPDATE or DELETE statements for this table. This keeps saves
            // working if the table has triggers, which do not allow a plain OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
