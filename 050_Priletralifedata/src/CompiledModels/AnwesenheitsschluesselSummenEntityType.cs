/*
 * Describes the AnwesenheitsschluesselSummen entity to Entity Framework Core as prebuilt runtime
 * metadata, so the model does not have to be built by convention at startup. Create registers the
 * entity type on the given RuntimeModel with an identity ID key and three text columns, and
 * returns the new RuntimeEntityType. CreateAnnotations takes that returned type and maps it to a
 * SQL Server table, so Create has to run first.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class AnwesenheitsschluesselSummenEntityType
    {
        /// <summary>
        /// Returns the registered type so that annotations can be added to it afterwards;
        /// baseEntityType stays null unless a parent type is passed in.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments size the metadata collections ahead of time and have to agree
            // with what is added below; for example, four AddProperty calls match propertyCount 4.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen",
                typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // A value of 0 (the sentinel) counts as "not set", so on insert the database generates
            // the ID. Because afterSaveBehavior is Throw, changing ID on an entity that is already
            // saved raises an exception. PreferField makes EF read and write the
            // compiler-generated backing field directly, found by the "<ID>k__BackingField" name,
            // and bypass the property accessor.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, so the database assigns increasing values.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional text column: null is allowed, and no maximum length is set.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // Stops SQL Server from applying any value generation strategy to this column.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text column, built the same way as Bezeichnung.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Summe is required, because nullable is not passed and so stays false. It is limited
            // to 4 characters, which the store mapping can use to size the column.
            var summe = runtimeEntityType.AddProperty(
                "Summe",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetProperty("Summe", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetField("<Summe>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 4,
                sentinel: null);
            summe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from ID alone, so each row is identified by its identity value.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Makes that key the primary key, which EF uses for change tracking and for the WHERE
            // clause of updates and deletes.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to table ZALLELIO.AnwesenheitsschluesselSummen. The explicit null function,
        /// query and view annotations make sure it is treated only as a plain table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AnwesenheitsschluesselSummen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, saves on SQL Server get generated values such as
            // the new ID another way instead of from OUTPUT.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
