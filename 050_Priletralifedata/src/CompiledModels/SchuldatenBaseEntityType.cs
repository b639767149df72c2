/*
 * Builds the runtime EF Core metadata for the SchuldatenBase entity, so the model can be loaded
 * without running model-building conventions. Create registers the entity type on a RuntimeModel
 * with its eight scalar properties, primary key and two indexes. CreateForeignKey1 and
 * CreateForeignKey2 then add the two optional relationships, to Kontakte through InstitutID and to
 * Schulabschluesse through SchulabschlussID, with navigations on both ends. CreateAnnotations
 * attaches the table-level relational settings, including the TPT mapping strategy. The
 * foreign-key methods find properties and keys by name, so Create must already have run for both
 * the declaring and the principal entity types.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and no state. The EntityFrameworkInternal attribute marks
    /// it as infrastructure for the compiled model's setup, not for application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SchuldatenBaseEntityType
    {
        /// <summary>
        /// A null baseEntityType makes SchuldatenBase the root of its hierarchy. The returned type
        /// is what the foreign-key methods, CreateAnnotations and any derived types are later
        /// given, so the caller must keep it.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The name must equal the CLR type's full name. With sharedClrType and propertyBag
            // both false, the type maps to exactly one entity and is accessed through real CLR
            // properties. The property count of 8 matches the eight AddProperty calls below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SchuldatenBase",
                typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorValue: "SchuldatenBase",
                derivedTypesCount: 3,
                propertyCount: 8,
                navigationCount: 4,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);
            // ID has OnAdd generation with sentinel 0. An entity inserted with ID still 0 is
            // treated as having no key value, and the database supplies one. AfterSaveBehavior
            // Throw makes any change to ID after saving raise an exception. PreferField makes EF
            // read and write the compiler-generated backing field and skip the property setter.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);

            // Under TPT each derived table repeats the ID column, so an override entry is recorded
            // for each of the three derived tables in schema ZALLELIO.
            var e = new global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectDictionary<global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides>();
            // The false and null arguments say the column name is not overridden, so the column in
            // SchuldatenAkademisch keeps the name ID.
            var s0 = new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObject: global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("SchuldatenAkademisch", "ZALLELIO"),
                false,
                null);
            // The dictionary key must be the same table and schema as the storeObject passed to
            // the constructor just above, or lookups by table will miss the entry.
            e.Add(global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("SchuldatenAkademisch", "ZALLELIO"), s0);
            var s1 = new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObject: global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("SchuldatenAllgemein", "ZALLELIO"),
                false,
                null);
            e.Add(global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("SchuldatenAllgemein", "ZALLELIO"), s1);
            var s2 = new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD,
                storeObject: global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("SchuldatenBeruflich", "ZALLELIO"),
                false,
                null);
            e.Add(global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("SchuldatenBeruflich", "ZALLELIO"), s2);
            // Attaching the dictionary as an annotation is how the relational layer finds these
            // per-table column settings for ID.
            iD.AddAnnotation("Relational:RelationalOverrides", e);
            // IdentityColumn lets SQL Server generate ID. This is what fills the value when the
            // OnAdd sentinel 0 is seen on insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            // Nullable DateTime with nullable: true, so the column accepts NULL.
            // ValueGenerated.Never means whatever the application sets, including null, is what
            // gets saved.
            var abschlussdatum = runtimeEntityType.AddProperty(
                "Abschlussdatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("Abschlussdatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<Abschlussdatum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // Each non-key property is explicitly given strategy None, so SQL Server never treats
            // it as an identity or sequence column.
            abschlussdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // maxLength 200 limits the column width. Because nullable is not set to true, the
            // column is mapped as NOT NULL, unlike the other string property, Bemerkungen.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // Same explicit None strategy as for the other non-key properties.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Nullable int that CreateForeignKey1 uses as the foreign key. A null value means the
            // row has no related Institut.
            var institutID = runtimeEntityType.AddProperty(
                "InstitutID",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("InstitutID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<InstitutID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // Same explicit None strategy as for the other non-key properties.
            institutID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // With sentinel false, the CLR default false is treated as "not set". Because nothing
            // is ever generated for this column, false is still written as an ordinary value.
            var istAktuell = runtimeEntityType.AddProperty(
                "IstAktuell",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("IstAktuell", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<IstAktuell>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: false);
            istAktuell.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Nullable int that CreateForeignKey2 uses as the foreign key to Schulabschluesse. A
            // null value leaves the relationship empty.
            var schulabschlussID = runtimeEntityType.AddProperty(
                "SchulabschlussID",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("SchulabschlussID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<SchulabschlussID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            schulabschlussID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Status is a plain int with sentinel 0 and no generation, so 0 is saved as an
            // ordinary value.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The single-column key on ID is made primary. Other entity types' foreign-key methods
            // find it through FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on the InstitutID foreign-key column. Together with the next index,
            // this gives the two unnamed indexes declared to AddEntityType.
            var index = runtimeEntityType.AddIndex(
                new[] { institutID });

            // Second unnamed index, on the SchulabschlussID foreign-key column.
            var index0 = runtimeEntityType.AddIndex(
                new[] { schulabschlussID });

            // The type is returned without annotations or relationships; those are added by the
            // separate methods below.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is SchuldatenBase and principalEntityType is Kontakte. If Create has
        /// not run for either type, FindProperty or FindKey returns null and the key cannot be
        /// built. ClientSetNull means that when a tracked Kontakte is deleted, EF sets InstitutID
        /// to null on loaded dependents rather than relying on a database cascade.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstitutID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // Reference navigation on the dependent side, from SchuldatenBase to its Kontakte,
            // read and written through the backing field.
            var institut = declaringEntityType.AddNavigation("Institut",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("Institut", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<Institut>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on Kontakte, typed as List<SchuldatenBase>. Both navigations
            // share runtimeForeignKey, so EF keeps the two ends in sync during fix-up.
            var schuldatenBase = principalEntityType.AddNavigation("SchuldatenBase",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.SchuldatenBase>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("SchuldatenBase", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<SchuldatenBase>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // The key is returned so the model setup can hold on to it or finish configuring it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but uses SchulabschlussID and Schulabschluesse as the
        /// principal. It has the same precondition that Create has already run on both types.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SchulabschlussID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // Reference navigation from SchuldatenBase to its Schulabschluesse, marked as lying on
            // the dependent side.
            var schulabschluss = declaringEntityType.AddNavigation("Schulabschluss",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Schulabschluesse),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetProperty("Schulabschluss", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBase).GetField("<Schulabschluss>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on Schulabschluesse. Its navigation has the same name as the one
            // on Kontakte, which works because each lives on a different principal type.
            var schuldatenBase = principalEntityType.AddNavigation("SchuldatenBase",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.SchuldatenBase>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schulabschluesse).GetProperty("SchuldatenBase", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schulabschluesse).GetField("<SchuldatenBase>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Returned for the same reason as in CreateForeignKey1.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds table-level settings. TPT gives each type in the hierarchy its own table, and the
        /// root table here is SchuldatenBase in schema ZALLELIO. The null function, SQL query and
        /// view entries mean the entity is mapped to that table only.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SchuldatenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, EF Core reads back generated values such as the
            // identity ID without using an OUTPUT clause on SQL Server statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
