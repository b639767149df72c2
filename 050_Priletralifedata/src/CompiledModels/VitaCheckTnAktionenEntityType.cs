/*
 * Builds the runtime Entity Framework Core metadata for the VitaCheckTnAktionen entity, which is
 * mapped to a SQL Server table, so the model does not have to be built by convention at startup.
 * Create registers the entity type with its six scalar properties and two single-column indexes.
 * The three CreateForeignKey methods then link it to principal entity types, and CreateAnnotations
 * sets the table mapping. The foreign key methods find properties and keys by name, so they need
 * this type already added by Create and principal types that already have an ID key.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;

#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as internal Entity Framework API, meant for the compiled model's own setup
    /// code and not for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class VitaCheckTnAktionenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it for the later foreign key and
        /// annotation calls. When baseEntityType is given, this type becomes a derived type
        /// identified by the discriminator value. The counts are used as capacities: 6 properties,
        /// 2 navigations, 3 foreign keys and 2 unnamed indexes, which equals what this class adds
        /// across its methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VitaCheckTnAktionen",
                typeof(VitaCheckTnAktionen),
                baseEntityType,
                discriminatorValue: "VitaCheckTnAktionen",
                propertyCount: 6,
                navigationCount: 2,
                namedIndexCount: 0,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Each property is bound both to its public property and to the compiler-generated
            // backing field of the auto-property. Aktion is the only string that is not nullable,
            // and it has no length limit.
            var aktion = runtimeEntityType.AddProperty(
                "Aktion",
                typeof(string),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("Aktion", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<Aktion>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Strategy None means SQL Server generates no value for this column, so Entity
            // Framework writes whatever the application set.
            aktion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Save as after-save behavior means a changed value is also written on later updates,
            // not only on insert.
            var ergebnis = runtimeEntityType.AddProperty(
                "Ergebnis",
                typeof(string),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("Ergebnis", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<Ergebnis>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            ergebnis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Ort is capped at 200 characters, so the column type and validation use that length.
            var ort = runtimeEntityType.AddProperty(
                "Ort",
                typeof(string),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("Ort", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<Ort>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                afterSaveBehavior: PropertySaveBehavior.Save);
            ort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StatusID is a nullable int, so an action may have no status; it backs the optional
            // relationship in CreateForeignKey2.
            var statusId = runtimeEntityType.AddProperty(
                "StatusID",
                typeof(int?),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("StatusID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<StatusID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The property is stored in a column named Status, not StatusID, so raw SQL must use
            // that column name.
            statusId.AddAnnotation("Relational:ColumnName", "Status");
            statusId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sentinel 0 means a key value of 0 is treated as not set, for example on a newly
            // created entity whose category was never assigned.
            var vitaCheckTnKategorieID = runtimeEntityType.AddProperty(
                "VitaCheckTnKategorieID",
                typeof(int),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("VitaCheckTnKategorieID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<VitaCheckTnKategorieID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            vitaCheckTnKategorieID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Zeitraum is capped at 100 characters.
            var zeitraum = runtimeEntityType.AddProperty(
                "Zeitraum",
                typeof(string),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("Zeitraum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<Zeitraum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100,
                afterSaveBehavior: PropertySaveBehavior.Save);
            zeitraum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // One index per foreign key column, so lookups of actions by status or by category can
            // use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { statusId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { vitaCheckTnKategorieID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's ID to the principal's ID key. Because it is unique and required, each
        /// principal row has at most one matching row here, and deleting the principal deletes that
        /// row by cascade. No navigation is added, so the link can only be followed through the key
        /// values.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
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
            // StatusID refers to the principal's ID key. Required and delete behavior are left at
            // the method's defaults, which matches the nullable column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StatusID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference navigation on the dependent side: an action's Status property loads the
            // related VitaCheckVorlagenStatus.
            var status = declaringEntityType.AddNavigation("Status",
                runtimeForeignKey,
                onDependent: true,
                typeof(VitaCheckVorlagenStatus),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("Status", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<Status>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on the status type, kept as a List, listing every action that
            // points to that status.
            var vitaCheckTnAktionen = principalEntityType.AddNavigation("VitaCheckTnAktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<VitaCheckTnAktionen>),
                propertyInfo: typeof(VitaCheckVorlagenStatus).GetProperty("VitaCheckTnAktionen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckVorlagenStatus).GetField("<VitaCheckTnAktionen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required link from VitaCheckTnKategorieID to the category's ID key. It is not
            // unique, so a category can hold many actions, and deleting a category deletes its
            // actions by cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VitaCheckTnKategorieID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Kategorie navigation on the action, with Aktionen as its inverse collection on the
            // category below.
            var kategorie = declaringEntityType.AddNavigation("Kategorie",
                runtimeForeignKey,
                onDependent: true,
                typeof(VitaCheckTnKategorien),
                propertyInfo: typeof(VitaCheckTnAktionen).GetProperty("Kategorie", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnAktionen).GetField("<Kategorie>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            var aktionen = principalEntityType.AddNavigation("Aktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<VitaCheckTnAktionen>),
                propertyInfo: typeof(VitaCheckTnKategorien).GetProperty("Aktionen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(VitaCheckTnKategorien).GetField("<Aktionen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping once the entity type exists; it takes the type returned by
        /// Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Function name, SQL query and view names stay null, so the entity maps to a plain
            // table and not to a function, a query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, not the default dbo. Raw SQL against this table
            // must qualify the name with that schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name equals the entity name, and together with the schema above it gives the
            // full table reference.
            runtimeEntityType.AddAnnotation("Relational:TableName", "VitaCheckTnAktionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes Entity Framework not use an OUTPUT clause when saving to this table,
            // which SQL Server rejects on tables with triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
