/*
 * Builds the EF Core runtime metadata for the PersonenAdressen entity: a PersonID column, a Name
 * value stored as four columns of the same row, an index, two foreign keys and the table mapping
 * in schema QBASE. Create must run first, because the foreign-key methods look up properties and
 * keys by name. CreateForeignKey2 also wires both directions of the person link, Person on the
 * address and the Adressen list on PersonenBase.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class PersonenAdressenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts pre-size the type and match what this file adds: one scalar property
            // (PersonID), one complex property (Name), one navigation (Person, added in
            // CreateForeignKey2), two foreign keys and one unnamed index; adding a member here
            // means raising its count too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.PersonenAdressen",
                typeof(PersonenAdressen),
                baseEntityType,
                discriminatorValue: "PersonenAdressen",
                derivedTypesCount: 0,
                propertyCount: 1,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // ValueGenerated.Never means no value is produced on insert, and 0 is the sentinel for
            // unset, so a PersonID the application never assigns is written as 0. PreferField
            // makes EF Core read and write the backing field instead of the property accessors.
            var pERSONID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int),
                propertyInfo: typeof(PersonenAdressen).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenAdressen).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // None keeps SQL Server from treating this int column as an identity column.
            pERSONID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            PersonenAdressenEntityType.NameComplexProperty.Create(runtimeEntityType);

            // No unique flag is passed, so many address rows may share one PersonID, in line with
            // the non-unique foreign key in CreateForeignKey2.
            var index = runtimeEntityType.AddIndex(
                new[] { pERSONID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Create adds no ID property, so this lookup relies on ID already being on the
            // declaring type, for example through baseEntityType. Because the key is unique on ID,
            // a row with ID 7 pairs with the principal row with ID 7, and at most one such row
            // exists. ClientCascade deletes tracked dependents in the context rather than by a
            // database cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientCascade,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Not unique: rows with PersonID 3 all belong to the principal with ID 3, and required
            // means each row must have one.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientCascade,
                required: true);

            // The key must exist before either navigation, since both are attached to
            // runtimeForeignKey. Person is lazy-loaded and not eagerly included;
            // FieldDuringConstruction sets the backing field while materializing entities and uses
            // the property otherwise.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(PersonenAdressen).GetProperty("Person", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenAdressen).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse list lives on PersonenBase, so its property and field are looked up
            // there rather than on PersonenAdressen.
            var adressen = principalEntityType.AddNavigation("Adressen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PersonenAdressen>),
                propertyInfo: typeof(PersonenBase).GetProperty("Adressen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Adressen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view entries leave the entity mapped only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PersonenAdressen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false tells the SQL Server provider not to read saved values back with an OUTPUT
            // clause for this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        public static class NameComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name, built from the owner, the member
                // and NameType. propertyCount 4 matches the four members added below.
                var name = declaringType.AddComplexProperty(
                    "Name",
                    typeof(NameType),
                    "Priletra.life.data.EntityClasses.PersonenAdressen.Name#NameType",
                    typeof(NameType),
                    propertyInfo: typeof(PersonenAdressen).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(PersonenAdressen).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 4);

                var complexType = name.ComplexType;

                // Each member maps to an explicit private field such as _anrede and is nullable,
                // with maximum lengths of 50 for Anrede and Titel and 100 for Nachname and
                // Vorname.
                var anrede = complexType.AddProperty(
                    "Anrede",
                    typeof(string),
                    propertyInfo: typeof(NameType).GetProperty("Anrede", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(NameType).GetField("_anrede", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                // Members are prefixed with Name, so Name.Anrede is stored in column NameAnrede;
                // changing a name here changes the database column that EF Core expects.
                anrede.AddAnnotation("Relational:ColumnName", "NameAnrede");
                anrede.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var nachname = complexType.AddProperty(
                    "Nachname",
                    typeof(string),
                    propertyInfo: typeof(NameType).GetProperty("Nachname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(NameType).GetField("_nachname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 100);
                nachname.AddAnnotation("Relational:ColumnName", "NameNachname");
                nachname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var titel = complexType.AddProperty(
                    "Titel",
                    typeof(string),
                    propertyInfo: typeof(NameType).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(NameType).GetField("_titel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                titel.AddAnnotation("Relational:ColumnName", "NameTitel");
                titel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var vorname = complexType.AddProperty(
                    "Vorname",
                    typeof(string),
                    propertyInfo: typeof(NameType).GetProperty("Vorname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(NameType).GetField("_vorname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 100);
                vorname.AddAnnotation("Relational:ColumnName", "NameVorname");
                vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's schema and table, so its columns sit in
                // QBASE.PersonenAdressen next to PersonID.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "PersonenAdressen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value because the complex property is already
                // attached to declaringType.
                return name;
            }
        }
    }
}
