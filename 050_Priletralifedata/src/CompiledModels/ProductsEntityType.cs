/*
 * Builds Entity Framework Core runtime metadata for the Products entity in a compiled model.
 * Create registers the entity type with ten scalar properties, a primary key on ID and an index on
 * ProductcategoryId. CreateForeignKey1 then links it to Productcategories and adds a navigation on
 * each side. Because CreateForeignKey1 looks up properties and keys by name, it depends on Create
 * having already run for Products and on the principal type already having its ID property and
 * key. CreateAnnotations maps the type to a table and schema and can be applied to the instance
 * that Create returns.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and no state; each method works on the RuntimeModel or
    /// RuntimeEntityType passed to it.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ProductsEntityType
    {
        /// <summary>
        /// Returns a new RuntimeEntityType attached to model, with baseEntityType as its parent
        /// when one is given. The count arguments match what is added in this method: ten
        /// AddProperty calls, one AddKey and one AddIndex, plus the single foreign key that
        /// CreateForeignKey1 adds later.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The entity is keyed by its full CLR name, is not a shared-type or property-bag
            // entity, and declares no derived types, so every row maps to exactly one Products
            // object.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Products",
                typeof(Priletra.life.data.EntityClasses.Products),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                derivedTypesCount: 0,
                propertyCount: 10,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is generated on add, with 0 as the sentinel: a new Products whose ID is still 0
            // is treated as unset, and the database supplies the value on insert. Because
            // afterSaveBehavior is Throw, changing ID on an entity that has already been saved
            // makes SaveChanges throw. PreferField makes EF read and write the compiler-generated
            // backing field, not the property setter.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column; this is where the generated value that
            // replaces the 0 sentinel comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Description is a nullable string with no maxLength, so the SQL Server provider maps
            // it to an unbounded nvarchar(max) column. Null is both allowed and its sentinel.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: null);
            // A strategy of None means no value is generated for this column; every non-key
            // property below carries the same annotation.
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DescriptionEn has the same rules as Description; only its column name differs.
            var descriptionEn = runtimeEntityType.AddProperty(
                "DescriptionEn",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("DescriptionEn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<DescriptionEn>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: null);
            // Without this annotation the column would be named DescriptionEn. Queries against
            // this property read and write the column Description_en instead.
            descriptionEn.AddAnnotation("Relational:ColumnName", "Description_en");
            descriptionEn.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Features is a non-nullable int with sentinel 0. Nothing generates it, so an unset
            // value is stored as 0.
            var features = runtimeEntityType.AddProperty(
                "Features",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("Features", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<Features>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            features.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Image holds raw bytes and may be null; with no maxLength, any size the column
            // accepts can be stored.
            var image = runtimeEntityType.AddProperty(
                "Image",
                typeof(byte[]),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("Image", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<Image>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: null);
            image.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // InShopVisible is a non-nullable bool, so every row stores true or false, and a new
            // entity defaults to false.
            var inShopVisible = runtimeEntityType.AddProperty(
                "InShopVisible",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("InShopVisible", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<InShopVisible>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            inShopVisible.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is a nullable string limited to 255 characters. EF uses this length for the
            // column type, so longer values are rejected by the database on save.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: null);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // NameEn has the same nullability and 255-character limit as Name and is stored in a
            // column with a different name.
            var nameEn = runtimeEntityType.AddProperty(
                "NameEn",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("NameEn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<NameEn>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: null);
            // This maps the property NameEn to the column Name_en; renaming either the property or
            // the column requires keeping this annotation in step.
            nameEn.AddAnnotation("Relational:ColumnName", "Name_en");
            nameEn.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Price is a non-nullable decimal with sentinel 0m; it has no value generation, so 0m
            // is stored as an ordinary price.
            var price = runtimeEntityType.AddProperty(
                "Price",
                typeof(decimal),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("Price", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<Price>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0m);
            // decimal(18,2) keeps two digits after the point and at most sixteen before it. For
            // example, 12.345 cannot be stored exactly and keeps only two decimal places, and a
            // value of 10^16 or more does not fit.
            price.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            price.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ProductcategoryId is the non-nullable int that CreateForeignKey1 turns into the
            // foreign key to Productcategories. Its sentinel is 0, but nothing generates it, so it
            // must be set to an existing category ID.
            var productcategoryId = runtimeEntityType.AddProperty(
                "ProductcategoryId",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("ProductcategoryId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<ProductcategoryId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            productcategoryId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ID alone forms the key; SetPrimaryKey makes it the primary key that EF uses for
            // identity tracking and updates.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This is a non-unique index on the foreign-key column, so many products can share one
            // category. It speeds up lookups of products by category.
            var index = runtimeEntityType.AddIndex(
                new[] { productcategoryId });

            // The returned instance owns the ProductcategoryId property that CreateForeignKey1
            // looks up by name.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Products, as the dependent, to Productcategories, as the principal. Both types
        /// must already carry their properties, since the lookups by name are asserted non-null
        /// with !.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The key on the principal's ID property is the target of ProductcategoryId. With
            // required set to true, every product must reference a category. ClientSetNull means
            // that deleting a category is not cascaded to its products by EF.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProductcategoryId")! }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: true);

            // Adds the reference navigation Products.Productcategories on the dependent side; EF
            // sets it to the loaded category matching ProductcategoryId.
            var productcategories = declaringEntityType.AddNavigation("Productcategories",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Productcategories),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("Productcategories", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<Productcategories>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // Adds the inverse collection Productcategories.Products, typed as List<Products>,
            // using the same foreign key. These lookups also include NonPublic, so a non-public
            // property or field is still found.
            var products = principalEntityType.AddNavigation("Products",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.Products>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Productcategories).GetProperty("Products", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Productcategories).GetField("<Products>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The foreign key is returned after both navigations are attached, so whatever
            // receives it sees the relationship in full.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Places the type in the Products table of schema VELNONIX rather than the default schema.
        /// The null annotations state that it is not mapped to a function, a view or a raw SQL
        /// query.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and migrations target VELNONIX.Products, so renaming the schema here must
            // match the database.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Products");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // The SQL Server provider will not use an OUTPUT clause when it saves rows of this
            // table. It therefore reads values generated by the database, such as the IDENTITY ID,
            // back in a different way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
