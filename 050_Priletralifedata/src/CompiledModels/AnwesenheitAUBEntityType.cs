/*
 * Describes one entity, AnwesenheitAUB, to Entity Framework Core's runtime model for SQL Server:
 * its scalar columns, a two-column complex value, an index, two foreign keys with their
 * navigations, and its table mapping. Create must run first, because both foreign key methods look
 * up properties by name on the entity type it returns. CreateForeignKey1 and CreateForeignKey2
 * need their principal types to already exist with a key on their ID property. CreateAnnotations
 * attaches the table and schema names. Create calls the nested ZeitraumComplexProperty, which
 * writes its columns into that same table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static builder with no state of its own. Every method takes the model or entity types it
    /// changes as arguments, so the caller decides the call order and supplies the principal types.
    /// </summary>
    [EntityFrameworkInternal]
    public class AnwesenheitAUBEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's collections up front and match what this class adds:
            // eight scalar properties, one complex property, one navigation on this type, two
            // foreign keys and one index. The discriminator value marks rows of this type when
            // baseEntityType places it in an inheritance hierarchy.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AnwesenheitAUB",
                typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB),
                baseEntityType,
                discriminatorValue: "AnwesenheitAUB",
                propertyCount: 8,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // PreferField makes EF read and write the backing field of the auto-property directly,
            // so setter logic on the entity class is bypassed when rows are loaded; every property
            // below uses the same pattern. maxLength 200 sets the column's length limit.
            var aussteller = runtimeEntityType.AddProperty(
                "Aussteller",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("Aussteller", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<Aussteller>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            // ValueGenerationStrategy None tells the SQL Server provider not to create an identity
            // or other generated value for this column. Each scalar here carries it, so all of
            // their values come from the application.
            aussteller.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("Bemerkungen", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime? with nullable true lets the column hold NULL for a missing date;
            // Eingereicht below is mapped the same way.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("Datum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<Datum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eingereicht = runtimeEntityType.AddProperty(
                "Eingereicht",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("Eingereicht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<Eingereicht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eingereicht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Erstbescheinigung is a non-nullable bool, so its column is required. The sentinel
            // false is the value EF treats as not set, so on insert a database default for the
            // column, if one exists, would apply while the property still holds false.
            var erstbescheinigung = runtimeEntityType.AddProperty(
                "Erstbescheinigung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("Erstbescheinigung", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<Erstbescheinigung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            erstbescheinigung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KindKrank is bool? and nullable, so unlike Erstbescheinigung it can store NULL as
            // well as true or false.
            var kindKrank = runtimeEntityType.AddProperty(
                "KindKrank",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("KindKrank", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<KindKrank>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            kindKrank.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KindName is limited to 32 characters, far shorter than Aussteller's 200.
            var kindName = runtimeEntityType.AddProperty(
                "KindName",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("KindName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<KindName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 32);
            kindName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is the foreign key column that CreateForeignKey2 looks up by
            // name. With sentinel 0, an instance whose value is still 0, for example one created
            // without assigning it, counts as having no key value set.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("TeilnahmeverlaufID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the Zeitraum value with its Von and Bis columns before the entity type is
            // returned, filling the one complex property slot sized above.
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // Non-unique index on the foreign key column, filling the single unnamed index slot;
            // it supports finding all rows that belong to one Teilnahmeverlauf.
            var index0 = runtimeEntityType.AddIndex(new[] { teilnahmeverlaufID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Ties this entity's ID one to one to the principal's ID key: unique and required mean
            // each row needs exactly one principal row with the same ID, and Cascade deletes it
            // along with that principal. ID is not added in Create, so FindProperty has to reach
            // it through the base type. The null-forgiving operators only silence warnings and do
            // not check that either lookup succeeded.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many-to-one link: several AnwesenheitAUB rows may carry the same TeilnahmeverlaufID,
            // because unique is not set. Required means every row needs a parent, and Cascade
            // means deleting a Teilnahmeverlauf also deletes its rows. For example, two rows with
            // TeilnahmeverlaufID 5 both depend on the Teilnahmeverlauf whose ID is 5 and are
            // removed with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The reference navigation sits on the dependent side and reuses the foreign key
            // created just above; it is the one navigation counted in Create. With eagerLoaded
            // false it is not included in queries automatically, and lazyLoadingEnabled allows it
            // to be loaded on access.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("Teilnahmeverlauf", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection is added to the principal type, not to this one, so it falls
            // outside this type's navigation count. In the example above, AuBescheinigungen of
            // Teilnahmeverlauf 5 would hold both rows.
            var auBescheinigungen = principalEntityType.AddNavigation("AuBescheinigungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AnwesenheitAUB>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("AuBescheinigungen", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<AuBescheinigungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table ZALLELIO.AnwesenheitAUB. The null function, query and view entries
        /// keep it a plain table mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AnwesenheitAUB");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider saves changes to this
            // table without reading values back through OUTPUT.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the Zeitraum complex property. It has no table of its own and stores its values
        /// as columns in the owning entity's row.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means every AnwesenheitAUB must hold a Zeitraum instance, even
                // though both of its inner values may be NULL. collection false makes it a single
                // value, and propertyCount 2 matches Bis and Von.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.AnwesenheitAUB.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetProperty("Zeitraum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitAUB).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    propertyCount: 2);

                var complexType = zeitraum.ComplexType;
                // Unlike the entity's own properties, the ZeitraumType members are backed by the
                // plain fields bis and von rather than by auto-property fields. The column name
                // annotation stores this value in a column named ZeitraumBis in the entity's
                // table.
                complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true).AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                // The property is fetched again through FindProperty because the AddProperty call
                // above passed its result straight into the column name annotation.
                complexType.FindProperty("Bis")!.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true).AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                complexType.FindProperty("Von")!.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's schema and table names, so its two columns
                // map into ZALLELIO.AnwesenheitAUB alongside the scalar columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AnwesenheitAUB");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value; the property is already attached to the entity
                // type by this point.
                return zeitraum;
            }
        }
    }
}
