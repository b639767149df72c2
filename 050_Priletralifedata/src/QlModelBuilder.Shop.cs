/*
 * Maps shop entities and a server log onto SQL Server tables in the schema named by
 * VelnonixSchemaName, using Entity Framework Core. Each protected virtual method takes the builder
 * for one entity and sets its table, key, column names, lengths, decimal precision and
 * relationships, so a derived builder can override a single mapping on its own. The relationships
 * link categories to products, products and carts to cart contents, users and orders to carts,
 * providers to registered codes, and orders to order positions, with cascade deletes on most of
 * these links.
 */
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    protected virtual void MapProductcategories(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.Productcategories> config)
    {
        // With UseSqlOutputClause(false), EF Core reads generated values back with a separate
        // query instead of an OUTPUT clause, which SQL Server rejects on tables that have
        // triggers; every table below repeats this setting.
        config.ToTable("Productcategories", schema: VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        // The database assigns ID on insert, and after SaveChanges EF Core copies the new value
        // onto the entity, so callers leave it unset.
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        // IsRequired makes the column NOT NULL, so saving a category whose Name is null fails in
        // the database.
        config.Property(t => t.Name).HasMaxLength(255).IsRequired();
        config.Property(t => t.Description);
        config.Property(t => t.TaxPercent);
        // The English variants sit in columns whose names differ from the property names, Name_en
        // and Description_en, and Products maps the same pair.
        config.Property(t => t.NameEn).HasColumnName(@"Name_en").HasMaxLength(255);
        config.Property(t => t.DescriptionEn).HasColumnName(@"Description_en");
        config.Property(t => t.ShopOrder);
        config.Property(t => t.InShopVisible);
    }

    protected virtual void MapProducts(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.Products> config)
    {
        config.ToTable("Products", schema: VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.ProductcategoryId);
        config.Property(t => t.Name).HasMaxLength(255);
        config.Property(t => t.Description);
        // decimal(18,2) keeps two fractional digits, so SQL Server stores a price of 12.345 as
        // 12.35.
        config.Property(t => t.Price).HasColumnType(@"decimal(18,2)");
        config.Property(t => t.Features);
        config.Property(t => t.Image);
        config.Property(t => t.NameEn).HasColumnName(@"Name_en").HasMaxLength(255);
        config.Property(t => t.DescriptionEn).HasColumnName(@"Description_en");
        config.Property(t => t.InShopVisible);
        // Cascade means deleting a category also deletes its products, and through
        // ShopCartContent's own cascade, the cart rows that hold those products.
        config.HasOne(t => t.Productcategories).WithMany(t => t.Products).HasForeignKey(t => t.ProductcategoryId).OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
    }

    protected virtual void MapRegisteredCodes(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.RegisteredCodes> config)
    {
        config.ToTable("RegisteredCodes", schema: VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        // Code is the key and is not generated, so the caller must supply a unique value of at
        // most 12 characters before inserting.
        config.HasKey(t => t.Code);
        config.Property(t => t.Code).HasMaxLength(12);
        config.Property(t => t.CreationDate);
        config.Property(t => t.Purpose);
        config.Property(t => t.OrderNumber);
        config.Property(t => t.OrderQuantity);
        config.Property(t => t.Note);
        config.Property(t => t.ProviderID);
        // No OnDelete is set, so EF Core's default applies: cascade if ProviderID is non-nullable,
        // otherwise the foreign key of tracked codes is set to null.
        config.HasOne(t => t.FirmenBase).WithMany(t => t.RegisteredCodes).HasForeignKey(t => t.ProviderID);
    }

    protected virtual void MapServerLog(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.ServerLog> config)
    {
        config.ToTable("ServerLog", schema: VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.Id);
        config.Property(t => t.Id).ValueGeneratedOnAdd();
        config.Property(t => t.CreateDate);
        // Title and Details are both NOT NULL, so a log entry needs both before it can be saved.
        config.Property(t => t.Title).IsRequired();
        config.Property(t => t.Details).IsRequired();
        config.Property(t => t.MessageId);
    }

    protected virtual void MapShopCartContent(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.ShopCartContent> config)
    {
        config.ToTable("ShopCartContent", schema: VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.CartId);
        config.Property(t => t.ProductId);
        config.Property(t => t.Quantity);
        config.Property(t => t.PricePerPiece).HasColumnType(@"decimal(18,2)");
        config.Property(t => t.Price).HasColumnType(@"decimal(18,2)");
        config.Property(t => t.Created);
        config.Property(t => t.Code);
        config.Property(t => t.Note);
        config.HasOne(t => t.Products).WithMany(t => t.ShopCartContent).HasForeignKey(t => t.ProductId).OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
        // A content row is removed when its cart is deleted as well as when its product is
        // deleted.
        config.HasOne(t => t.ShopCarts).WithMany(t => t.ShopCartContent).HasForeignKey(t => t.CartId).OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
    }

    protected virtual void MapShopCarts(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.ShopCarts> config)
    {
        config.ToTable("ShopCarts", schema: VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.UserId).HasMaxLength(128).IsRequired();
        config.Property(t => t.Price).HasColumnType(@"decimal(18,2)");
        config.Property(t => t.Created);
        config.Property(t => t.LastModified);
        config.Property(t => t.OrderID);
        // Deleting a user deletes that user's carts, which in turn deletes the carts' content
        // rows.
        config.HasOne(t => t.AspNetUsers).WithMany(t => t.ShopCarts).HasForeignKey(t => t.UserId).OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
        // OrderID has no explicit delete behaviour, so whether deleting an order removes or
        // detaches its carts depends on EF Core's default for the key's nullability.
        config.HasOne(t => t.ShopOrders).WithMany(t => t.ShopCarts).HasForeignKey(t => t.OrderID);
    }

    protected virtual void MapShopOrderPositions(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.EntityClasses.ShopOrderPositions> config)
    {
        config.ToTable("ShopOrderPositions", schema: VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.OrderId);
        config.Property(t => t.Price).HasColumnType(@"decimal(18,2)");
        config.Property(t => t.TaxPercent);
        config.Property(t => t.Quantity);
        config.Property(t => t.State);
        // Product details are copied into plain columns with no link to Products, so an order
        // position keeps its name, number and image after the product is deleted.
        config.Property(t => t.ProductName);
        config.Property(t => t.ProductDescription);
        config.Property(t => t.ProductNo);
        config.Property(t => t.ProductImage);
        config.Property(t => t.Code);
        config.Property(t => t.Note);
        // Deleting an order deletes all of its positions.
        config.HasOne(t => t.ShopOrders).WithMany(t => t.ShopOrderPositions).HasForeignKey(t => t.OrderId).OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
    }
}
