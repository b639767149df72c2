/*
 * Builds Entity Framework Core runtime metadata for the StandardkontenrahmenFunktionen entity, a
 * row that belongs to one Standardkontenrahmen. Create registers ten scalar properties, an
 * identity primary key on ID and an index on KontenrahmenID. CreateForeignKey1 then looks up
 * KontenrahmenID and the principal's ID key by name, so both entity types must already exist
 * before it runs. It adds the required cascading relationship and the navigations on both sides.
 * CreateAnnotations maps the entity to the StandardkontenrahmenFunktionen table in the QCASH
 * schema.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the type as Entity Framework Core infrastructure rather than application-facing API.
    /// </summary>
    [EntityFrameworkInternal]
    public class StandardkontenrahmenFunktionenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills in its properties, key and index. The
        /// relationship is left for CreateForeignKey1 and table mapping for CreateAnnotations.
        /// baseEntityType stays null unless a caller passes a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the type's collections and must match what is added: ten
            // AddProperty calls here, one key, one unnamed index, plus one foreign key and one
            // navigation added later in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen",
                typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is assigned on insert, and sentinel 0 marks it as not yet set, so a new entity
            // with ID 0 gets its value from the database. Throw makes changing ID after it has
            // been saved an error. PreferField makes EF read and write the auto-property backing
            // field directly, so the lookup by backing-field name only works while ID stays an
            // auto-property.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column; this is how the OnAdd generation above is
            // realised.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int, so null rather than a sentinel marks a missing value.
            var funktion = runtimeEntityType.AddProperty(
                "Funktion",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("Funktion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<Funktion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // None means SQL Server generates nothing for this column; the same holds for every
            // property below.
            funktion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string limited to 50 characters, which sets the column length and the size
            // EF uses for parameters.
            var funktionsbezeichnung = runtimeEntityType.AddProperty(
                "Funktionsbezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("Funktionsbezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<Funktionsbezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            funktionsbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int; sentinel 0 equals the CLR default, so EF treats an unset value as
            // 0.
            var funktionsergaenzung = runtimeEntityType.AddProperty(
                "Funktionsergaenzung",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("Funktionsergaenzung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<Funktionsergaenzung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            funktionsergaenzung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional int, same shape as Funktion.
            var hf = runtimeEntityType.AddProperty(
                "HF",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("HF", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<HF>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            hf.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign-key column to Standardkontenrahmen. CreateForeignKey1 and the index below
            // both find or use it by this exact name, so renaming it here breaks the relationship
            // lookup.
            var kontenrahmenID = runtimeEntityType.AddProperty(
                "KontenrahmenID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("KontenrahmenID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<KontenrahmenID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            kontenrahmenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with no value generation; the application must supply it.
            var kontoBis = runtimeEntityType.AddProperty(
                "KontoBis",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("KontoBis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<KontoBis>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            kontoBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int, set up like KontoBis.
            var kontoVon = runtimeEntityType.AddProperty(
                "KontoVon",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("KontoVon", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<KontoVon>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            kontoVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Funktionsbezeichnung there is no nullable: true, so this string is required,
            // with a maximum length of 5 characters.
            var skiFunktion = runtimeEntityType.AddProperty(
                "SKIFunktion",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("SKIFunktion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<SKIFunktion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 5);
            skiFunktion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0, the same setup as the other non-nullable ints.
            var zF = runtimeEntityType.AddProperty(
                "ZF",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("ZF", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<ZF>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            zF.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only key, on ID alone; making it primary is what lets CreateForeignKey1 find it
            // on the principal via FindKey with the ID property.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed non-unique index on the foreign-key column, counted by unnamedIndexCount, so
            // lookups of all functions for one Kontenrahmen can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { kontenrahmenID });

            // The caller gets the type back so it can pass it to CreateForeignKey1 and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Wires this entity (dependent) to Standardkontenrahmen (principal). It needs both types
        /// to be fully created first: FindProperty and FindKey return nothing if KontenrahmenID or
        /// the principal's ID key are not there yet.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true matches the non-nullable KontenrahmenID. Cascade means deleting a
            // Standardkontenrahmen also deletes its StandardkontenrahmenFunktionen rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontenrahmenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side, counted by navigationCount in Create;
            // onDependent: true ties it to the foreign-key owner.
            var kontenrahmen = declaringEntityType.AddNavigation("Kontenrahmen",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Standardkontenrahmen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetProperty("Kontenrahmen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen).GetField("<Kontenrahmen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            // Collection navigation on the principal, typed as List, so
            // Standardkontenrahmen.Funktionen holds all rows whose KontenrahmenID equals its ID.
            // Its backing field is read directly through PreferField.
            var funktionen = principalEntityType.AddNavigation("Funktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.StandardkontenrahmenFunktionen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Standardkontenrahmen).GetProperty("Funktionen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Standardkontenrahmen).GetField("<Funktionen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            // Returned so the caller can keep a handle on the relationship; both navigations are
            // already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds relational and SQL Server mapping annotations. It only sets annotations, so its
        /// order relative to CreateForeignKey1 does not matter, but the type must exist.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view annotations state that the entity maps to a table, not
            // to a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table lives in the QCASH schema, so SQL refers to it as
            // QCASH.StandardkontenrahmenFunktionen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name equals the entity's CLR type name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "StandardkontenrahmenFunktionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SQL Server saves for this table do not use a
            // plain OUTPUT clause to read back values the database generates, such as ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
