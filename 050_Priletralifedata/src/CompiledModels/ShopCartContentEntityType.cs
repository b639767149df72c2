/*
 * Describes, for EF Core's runtime model, how ShopCartContent rows map to a SQL Server table,
 * without building that model by convention at startup. Create registers the entity with its nine
 * scalar properties, primary key and two indexes. CreateForeignKey1 and CreateForeignKey2 then
 * link it to ShopCarts and Products. They look up CartId, ProductId and each principal's ID by
 * name, so they can only run after Create has run for this type and for both principal types.
 * CreateAnnotations attaches the table mapping and does not depend on the relationships.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute flags the class as EF Core infrastructure, so referencing it from application
    /// code triggers EF's internal-API analyzer warning.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ShopCartContentEntityType
    {
        /// <summary>
        /// Adds this entity to the model, with baseEntityType left null unless it takes part in an
        /// inheritance hierarchy, and returns the entity type so that the foreign key and
        /// annotation methods can be handed it later.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts are expected to match what is added below: nine AddProperty calls, the
            // ShopCarts and Products navigations, two foreign keys, the CartId and ProductId
            // indexes and one key. Adding or removing a member here means updating the matching
            // count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ShopCartContent",
                typeof(Priletra.life.data.EntityClasses.ShopCartContent),
                baseEntityType,
                indexerPropertyInfo: null,
                propertyCount: 9,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // The key property: it is required, the store fills it on insert, and changing it
            // after the row is saved throws. Sentinel 0 marks it as unset, so a new entity whose
            // ID is 0 gets a store-generated value. PreferField makes EF read and write the
            // compiler-generated backing field rather than going through the property accessors.
            // That only works while ID stays an auto-property with that field name.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                sentinel: 0);

            // IdentityColumn maps ID to a SQL Server IDENTITY column, which supplies the value
            // generation declared above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The argument list stops after sentinel, so nullability, generation and save
            // behaviour use their defaults. Because int is not nullable, CartId is required, and a
            // value of 0 counts as not set.
            var cartId = runtimeEntityType.AddProperty(
                "CartId",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("CartId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<CartId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);

            // None keeps SQL Server from generating CartId, so every inserted row has to carry a
            // real cart ID, which is then checked against the foreign key.
            cartId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string, so the column allows NULL. No maxLength is given, so the
            // provider's default string column type applies.
            var code = runtimeEntityType.AddProperty(
                "Code",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("Code", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<Code>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);

            code.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), so a Created value that was never assigned is the
            // one EF treats as unset. The store does not generate it either, given the annotation
            // below.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(System.DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("Created", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<Created>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));

            created.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var note = runtimeEntityType.AddProperty(
                "Note",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("Note", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<Note>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);

            note.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A required decimal property with no precision argument. Its column type is fixed by
            // the annotation below.
            var price = runtimeEntityType.AddProperty(
                "Price",
                typeof(decimal),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("Price", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<Price>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0.0m);

            // decimal(18,2) keeps two decimal places and at most sixteen digits before the point.
            // A value such as 12.345 therefore does not come back from the database with all three
            // decimals.
            price.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            price.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Mapped exactly like Price: a required decimal that uses the backing field and has
            // 0.0m as its sentinel.
            var pricePerPiece = runtimeEntityType.AddProperty(
                "PricePerPiece",
                typeof(decimal),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("PricePerPiece", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<PricePerPiece>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0.0m);

            // Same two-decimal column type as Price, so the same loss of extra decimal places
            // applies here.
            pricePerPiece.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            pricePerPiece.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The foreign key value for the Products relationship set up in CreateForeignKey2. It
            // is required, and 0 means unset.
            var productId = runtimeEntityType.AddProperty(
                "ProductId",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("ProductId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<ProductId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);

            productId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A double, so quantities can be fractional. The column type comes from the provider
            // default, because no Relational:ColumnType annotation is added here.
            var quantity = runtimeEntityType.AddProperty(
                "Quantity",
                typeof(double),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("Quantity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<Quantity>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0.0);

            quantity.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A single-column key on ID becomes the primary key. The FindKey calls in other entity
            // types' foreign key methods locate it by this same single ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The CartId and ProductId indexes are unnamed and non-unique, so several content rows
            // may share a cart or a product. They support the joins and lookups made through the
            // two foreign keys.
            var index = runtimeEntityType.AddIndex(
                new[] { cartId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { productId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Makes CartId a required foreign key to the principal's ID key. If the principal lacks an
        /// ID property or a key on it, FindProperty or FindKey yields null and the foreign key
        /// cannot be built. With Cascade, deleting a cart also deletes its content rows, and
        /// required means a content row cannot exist without a cart.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CartId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);
            // The dependent-side reference from a content row to its one ShopCarts entity, again
            // accessed through the auto-property backing field.
            var shopCarts = declaringEntityType.AddNavigation("ShopCarts",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.ShopCarts),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("ShopCarts", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<ShopCarts>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // The inverse collection on ShopCarts, typed as List, which holds every content row
            // whose CartId matches the cart's ID.
            var shopCartContent = principalEntityType.AddNavigation("ShopCartContent",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.ShopCartContent>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCarts).GetProperty("ShopCartContent", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCarts).GetField("<ShopCartContent>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1 for ProductId against the principal's ID. Cascade here
        /// means deleting a product also removes every cart line that refers to it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProductId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);
            // The dependent-side reference from a content row to its Products entity.
            var products = declaringEntityType.AddNavigation("Products",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Products),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetProperty("Products", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ShopCartContent).GetField("<Products>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // ShopCarts and Products each declare a collection named ShopCartContent. The two are
            // registered on different principal types, so the shared name does not clash.
            var shopCartContent = principalEntityType.AddNavigation("ShopCartContent",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.ShopCartContent>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Products).GetProperty("ShopCartContent", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Products).GetField("<ShopCartContent>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping annotations on the entity type returned by Create. The null
        /// function, SQL query and view entries mean the entity is read and written through the
        /// table alone.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table VELNONIX.ShopCartContent. Renaming either part requires the database to match,
            // or queries fail at run time.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ShopCartContent");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF's SQL Server provider does not use an OUTPUT clause in the insert and
            // update statements it sends for this table. Store-generated values such as ID are
            // read back by another statement instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }

}
