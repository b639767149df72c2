/*
 * Registers the Productcategories class with an Entity Framework Core RuntimeModel and maps it to
 * a SQL Server table. Create adds the entity type, its eight scalar properties and an int primary
 * key filled by an IDENTITY column, then returns the entity type. CreateAnnotations is later
 * called with that same object to attach the table, schema and save settings. Each property is
 * bound by reflection to its CLR property and auto-property backing field, so the names here must
 * match the entity class exactly.
 */
namespace Priletra.life.data.CompiledModels
{
    
    /// <summary>
    /// The class holds no state; its two static methods only build metadata on the objects passed
    /// in.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class ProductcategoriesEntityType
    {
        /// <summary>
        /// baseEntityType is null unless a caller passes one, and with derivedTypesCount 0 and no
        /// discriminator the type is mapped on its own. The count arguments describe what this
        /// method adds: propertyCount 8 matches the eight AddProperty calls and keyCount 1 matches
        /// the single AddKey, so they should change together when a property or key is added.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // With Snapshot tracking, EF keeps a copy of each loaded row's original values and
            // finds changes by comparing against that copy, so the entity class needs no change
            // notifications.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Productcategories",
                typeof(global::Priletra.life.data.EntityClasses.Productcategories),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                discriminatorProperty: null,
                discriminatorValue: null,
                derivedTypesCount: 0,
                propertyCount: 8,
                complexPropertyCount: 0,
                navigationCount: 1,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 1,
                triggerCount: 0);

            // The lookups use DeclaredOnly, so ID and its compiler-named backing field must be
            // declared on Productcategories itself; PreferField makes EF read and write that
            // field, bypassing any setter logic. Sentinel 0 together with OnAdd means an entity
            // whose ID is still 0 is treated as new and gets its key from the database. For
            // example, adding an entity with ID 0 leaves the column out of the INSERT, while ID 5
            // is sent as given. Throw after save means changing ID on a saved entity raises an
            // exception at SaveChanges.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy makes the SQL Server provider treat ID as an IDENTITY
            // column whose value is read back after insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Description may be null and has no maxLength, unlike Name and NameEn, which are
            // capped at 255.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Strategy None on this and every other non-key column keeps SQL Server from
            // generating values for them.
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var descriptionEn = runtimeEntityType.AddProperty(
                "DescriptionEn",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("DescriptionEn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<DescriptionEn>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Only DescriptionEn and NameEn carry an explicit column name; every other property
            // maps to a column with its own property name.
            descriptionEn.AddAnnotation("Relational:ColumnName", "Description_en");
            descriptionEn.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A bool column that is not nullable, so every row must store true or false. Because
            // value generation is Never, a false value is saved as false rather than being treated
            // as unset.
            var inShopVisible = runtimeEntityType.AddProperty(
                "InShopVisible",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("InShopVisible", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<InShopVisible>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: false);
            inShopVisible.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is required and limited to 255 characters; the limit is part of the mapping,
            // and a longer value is rejected by the database, not by this code.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 255,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // NameEn has the same 255-character limit as Name but, unlike Name, may be null.
            var nameEn = runtimeEntityType.AddProperty(
                "NameEn",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("NameEn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<NameEn>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 255,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            nameEn.AddAnnotation("Relational:ColumnName", "Name_en");
            nameEn.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ShopOrder is never generated, so a value of 0 (the sentinel) is written as 0 and is
            // not replaced by a database default.
            var shopOrder = runtimeEntityType.AddProperty(
                "ShopOrder",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("ShopOrder", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<ShopOrder>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            shopOrder.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TaxPercent is a non-null double, and 0.0 is stored as is. Nothing here limits its
            // range, so any value that fits a double is accepted by the mapping.
            var taxPercent = runtimeEntityType.AddProperty(
                "TaxPercent",
                typeof(double),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetProperty("TaxPercent", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Productcategories).GetField("<TaxPercent>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0.0);
            taxPercent.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key consists only of ID. Since ID cannot change after save, each tracked
            // Productcategories instance keeps the same identity for its lifetime in the context.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Annotations are applied in a separate step after every entity type is created. This one
        /// fixes the table as VELNONIX.Productcategories.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function name, SQL query and view settings mean the entity is read from and
            // written to a plain table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema is fixed here and does not follow the connection's default schema. A
            // database without the VELNONIX schema fails at query time.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // With the schema set above, queries and saves target VELNONIX.Productcategories.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Productcategories");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider reads back the generated
            // ID by another route after the INSERT instead of using OUTPUT on the INSERT statement
            // itself.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
