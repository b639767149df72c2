/*
 * Describes to Entity Framework Core, through its runtime metadata API, how the Verfahrenszweige
 * entity maps to the SQL Server table Verfahrenszweige in schema EMAW. Create registers seven
 * string properties, the complex property Gültigkeit and a primary key on Nummer, then returns the
 * entity type. CreateAnnotations then attaches the table-level mapping to that same object. The
 * nested GültigkeitComplexProperty builds the ZeitraumType value with its Von and Bis dates and
 * maps them to columns of the same table. Each member is bound by reflection to a public instance
 * property and a non-public field, and EF prefers the field when it reads or writes values.
 */
using System;
using System.Reflection;
using System.Text.Json;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Query.Internal;
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this type as Entity Framework internal API, so application code is not
    /// meant to call it directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class VerfahrenszweigeEntityType
    {
        /// <summary>
        /// Adds the entity type to the given model and returns it. The properties must exist before
        /// AddKey, because the key is built from the nummerProperty instance created here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts state how many members of each kind the entity type is declared with.
            // Seven matches the AddProperty calls below, and one matches the Gültigkeit complex
            // property.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Verfahrenszweige",
                typeof(Priletra.life.data.EntityClasses.Verfahrenszweige),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 1,
                navigationCount: 2,
                keyCount: 1);

            // Nummer is the primary key, non-nullable and limited to 2 characters.
            // PropertyAccessMode.PreferField makes EF use the compiler-named auto-property backing
            // field, so a property setter is bypassed. If the property is renamed, GetProperty
            // yields null despite the null-forgiving operator.
            var nummerProperty = runtimeEntityType.AddProperty(
                "Nummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("Nummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<Nummer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 2);
            // No identity or sequence strategy applies. Together with ValueGenerated.Never, the
            // application must set Nummer before an insert; the database supplies nothing.
            nummerProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung is required and capped at 200 characters. Unlike the key, it stays
            // writable after a save because afterSaveBehavior is Save.
            var bezeichnungProperty = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // Same as for every scalar column here: the SQL Server provider generates no value for
            // it.
            bezeichnungProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Eigenschaften has no maxLength, so the SQL Server provider treats it as an unbounded
            // string column. It is also nullable.
            var eigenschaftenProperty = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            eigenschaftenProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kuerzel is required, max 20 characters, and keeps the default column name taken from
            // the property name.
            var kuerzelProperty = runtimeEntityType.AddProperty(
                "Kuerzel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("Kuerzel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<Kuerzel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20);
            kuerzelProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The property name contains an umlaut. Both GetProperty and the backing-field name
            // "<KürzelOffiziell>k__BackingField" must match the entity class exactly, or
            // reflection returns null.
            var kuerzelOffiziellProperty = runtimeEntityType.AddProperty(
                "KürzelOffiziell",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("KürzelOffiziell", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<KürzelOffiziell>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 30);
            // The column name is overridden to "Kürzel". This column is separate from the
            // "Kuerzel" column used by the Kuerzel property above, and renaming the property does
            // not change the column.
            kuerzelOffiziellProperty.AddAnnotation("Relational:ColumnName", "Kürzel");
            kuerzelOffiziellProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Rechtskreis is optional with at most 20 characters.
            var rechtskreisProperty = runtimeEntityType.AddProperty(
                "Rechtskreis",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("Rechtskreis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<Rechtskreis>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20);
            rechtskreisProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // coSachVersion is optional, limited to 10 characters, and keeps its lower-case
            // leading letter as the column name.
            var coSachVersionProperty = runtimeEntityType.AddProperty(
                "coSachVersion",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("coSachVersion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<coSachVersion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 10);
            coSachVersionProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex property is added to the entity type before the key. Its returned object
            // is not kept here because its columns need no further wiring in this method.
            GültigkeitComplexProperty.Create(runtimeEntityType);

            // Single-column key on Nummer. Because Nummer uses afterSaveBehavior Throw, changing
            // it on a tracked, saved entity raises an exception instead of issuing an update.
            var key = runtimeEntityType.AddKey(
                new[] { nummerProperty });
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the entity type so it can pass it to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches the relational mapping to the entity type returned by Create. The null entries
        /// make the type map only to a table, not to a function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give the target EMAW.Verfahrenszweige. The complex
            // type below repeats the same pair so its columns land in this table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Verfahrenszweige");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause to read back
            // values when saving rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Holds the construction of the Gültigkeit complex property so Create can add it in one
        /// call.
        /// </summary>
        public static class GültigkeitComplexProperty
        {
            /// <summary>
            /// Adds Gültigkeit to declaringType and maps the two nullable dates of ZeitraumType to
            /// columns of the owning entity's table. Returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's model-wide name, built from entity
                // name, property name and CLR type after the "#". propertyCount 2 matches the Bis
                // and Von calls below.
                var gültigkeit = declaringType.AddComplexProperty(
                    "Gültigkeit",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Verfahrenszweige.Gültigkeit#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetProperty("Gültigkeit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Verfahrenszweige).GetField("<Gültigkeit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 2);


                // Scalar members of the value are added to the complex type, not to the entity
                // type, so they are read through the Gültigkeit instance.
                var complexType = gültigkeit.ComplexType;

                // Bis binds to the explicit private field "bis", not an auto-property backing
                // field. Null means the period has no stated end.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Without this name, the column would not be the flat "GültigkeitBis" that sits
                // beside the entity's own columns.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis: nullable, bound to the private field "von", where null means no
                // stated start.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Gives the start date its own column, GültigkeitVon, next to GültigkeitBis in the
                // same row.
                von.AddAnnotation("Relational:ColumnName", "GültigkeitVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's mapping: no function, query or view, and
                // the table EMAW.Verfahrenszweige. They must stay equal to those in
                // CreateAnnotations, so both dates are stored in the entity's row rather than a
                // separate table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Verfahrenszweige");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Its ComplexType already holds both date properties
                // and their annotations.
                return gültigkeit;
            }
        }
    }
}
