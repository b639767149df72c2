/*
 * Describes the FirmenAdressen entity to an Entity Framework Core runtime model: its FirmaId
 * column, two complex properties flattened into the same table, an index, two foreign keys and its
 * table mapping. Create must run first, because both foreign-key methods look up properties and
 * keys that Create and the principal's own setup have already added. CreateForeignKey1 links
 * FirmaId to a company's ID and wires the Firma/Adressen navigation pair. CreateForeignKey2 ties
 * this row's own ID one-to-one to a principal's ID. CreateAnnotations places everything in table
 * QBASE.FirmenAdressen.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods that add metadata to a RuntimeModel; it keeps no state of its own
    /// between calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class FirmenAdressenEntityType
    {
        /// <summary>
        /// Registers the entity type, then adds its scalar property, its two complex properties and
        /// its index, in that order, because the index needs the FirmaId property object that
        /// AddProperty returns.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Rows of this type are told apart by the discriminator value "FirmenAdressen". The
            // counts tell the model how many members of each kind to expect, and derivedTypesCount
            // 0 means nothing derives from it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FirmenAdressen",
                typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen),
                baseEntityType,
                discriminatorValue: "FirmenAdressen",
                derivedTypesCount: 0,
                propertyCount: 1,
                complexPropertyCount: 2,
                navigationCount: 10,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // FirmaId is the only scalar property declared here. DeclaredOnly means reflection
            // finds the property and its auto-property backing field only when FirmenAdressen
            // itself declares them. With sentinel 0, a FirmaId of 0 counts as "not set" rather
            // than as a real key value.
            var fK = runtimeEntityType.AddProperty(
                "FirmaId",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("FirmaId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<FirmaId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Strategy None keeps SQL Server from treating FirmaId as an identity column, so the
            // value always comes from the application.
            fK.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both complex properties write their columns into this entity's table rather than
            // into separate tables; see the table annotations inside each Create.
            FirmennameComplexProperty.Create(runtimeEntityType);
            NameComplexProperty.Create(runtimeEntityType);

            // The index is non-unique, so many address rows may share one FirmaId, which matches
            // the Adressen collection on the company side.
            var index0 = runtimeEntityType.AddIndex(
                new[] { fK },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal must already have a key on its ID property, and Create must already have
        /// added FirmaId. The foreign key is required, with cascade delete, so removing a company
        /// also removes its addresses.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmaId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The dependent side gets a single reference, Firma, typed as FirmenBase and backed by
            // its auto-property field.
            var firma = declaringEntityType.AddNavigation("Firma",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("Firma", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<Firma>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The inverse navigation on FirmenBase is a List of FirmenAdressen, so one company
            // holds any number of these rows through the same foreign key.
            var adressen = principalEntityType.AddNavigation("Adressen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FirmenAdressen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetProperty("Adressen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetField("<Adressen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds a key-to-key link with no navigations: unique and required means each
        /// FirmenAdressen ID must equal exactly one principal ID. For example, a row with ID 7
        /// needs a principal row with ID 7, and no second FirmenAdressen may use 7.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent side uses ID, which Create does not add, so the model must already
            // know an ID property on this type before this call.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets relational mapping on the entity type; a null function, SQL query, view and view
        /// schema leave it mapped to its table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table together give QBASE.FirmenAdressen as the storage target for the
            // entity and, through matching annotations, its complex properties.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FirmenAdressen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes SQL Server saves for this table read back values without an OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps the FirmennameType value into two nullable string columns of the owning table.
        /// </summary>
        public static class FirmennameComplexProperty
        {
            /// <summary>
            /// Returns the complex property; the variable is named runtimeEntityType, but it holds
            /// the RuntimeComplexProperty that AddComplexProperty returns.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument names the complex type after its owner and property,
                // separated by '#', so each use of FirmennameType gets its own metadata.
                var runtimeEntityType = declaringType.AddComplexProperty(
                    "Firmenname",
                    typeof(global::Priletra.life.data.ValueTypeClasses.FirmennameType),
                    "Priletra.life.data.EntityClasses.FirmenAdressen.Firmenname#FirmennameType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.FirmennameType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("Firmenname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<Firmenname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                // Properties of the complex type are added to its ComplexType object, not to the
                // entity, so they resolve against FirmennameType members.
                var runtimeComplexType = runtimeEntityType.ComplexType;
                // PreferField makes EF read and write the private _name1 field directly instead of
                // going through the Name1 property, and nullable with sentinel null lets the value
                // be absent.
                var name1 = runtimeComplexType.AddProperty(
                    "Name1",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.FirmennameType).GetProperty("Name1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.FirmennameType).GetField("_name1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                // An explicit column name prefixes the complex property name, so Name1 is stored
                // as FirmennameName1, and it cannot clash with Name columns in the same table.
                name1.AddAnnotation("Relational:ColumnName", "FirmennameName1");
                name1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var name2 = runtimeComplexType.AddProperty(
                    "Name2",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.FirmennameType).GetProperty("Name2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.FirmennameType).GetField("_name2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                name2.AddAnnotation("Relational:ColumnName", "FirmennameName2");
                name2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Repeats the entity's schema and table on the complex type so its columns resolve
                // to QBASE.FirmenAdressen as well.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "FirmenAdressen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                return runtimeEntityType;
            }
        }

        /// <summary>
        /// Maps the NameType value into four nullable string columns with length limits in the
        /// owning table.
        /// </summary>
        public static class NameComplexProperty
        {
            /// <summary>
            /// Follows the same steps as FirmennameComplexProperty.Create: add the complex
            /// property, add each member with a column name, then set the table annotations.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeEntityType = declaringType.AddComplexProperty(
                    "Name",
                    typeof(global::Priletra.life.data.ValueTypeClasses.NameType),
                    "Priletra.life.data.EntityClasses.FirmenAdressen.Name#NameType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.NameType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 4);

                var runtimeComplexType = runtimeEntityType.ComplexType;
                // Anrede and Titel allow at most 50 characters, while Nachname and Vorname allow
                // 100. These limits become the column widths in the relational model.
                var anrede = runtimeComplexType.AddProperty(
                    "Anrede",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Anrede", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_anrede", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50,
                    sentinel: null);
                // Each column gets the prefix "Name": Anrede becomes NameAnrede and Vorname
                // becomes NameVorname, next to the Firmenname columns in the same row.
                anrede.AddAnnotation("Relational:ColumnName", "NameAnrede");
                anrede.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var nachname = runtimeComplexType.AddProperty(
                    "Nachname",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Nachname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_nachname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 100,
                    sentinel: null);
                nachname.AddAnnotation("Relational:ColumnName", "NameNachname");
                nachname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var titel = runtimeComplexType.AddProperty(
                    "Titel",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_titel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50,
                    sentinel: null);
                titel.AddAnnotation("Relational:ColumnName", "NameTitel");
                titel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var vorname = runtimeComplexType.AddProperty(
                    "Vorname",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Vorname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_vorname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 100,
                    sentinel: null);
                vorname.AddAnnotation("Relational:ColumnName", "NameVorname");
                vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Ties the Name columns to QBASE.FirmenAdressen, the same table the entity and
                // Firmenname use.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "FirmenAdressen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                // Returns the complex property, not its ComplexType, so the caller receives the
                // same kind of object as from FirmennameComplexProperty.Create.
                return runtimeEntityType;
            }
        }
    }
}
