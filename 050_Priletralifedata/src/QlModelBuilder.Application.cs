/*
 * Builds the Entity Framework Core mapping for two groups of tables: shop orders, unregistered
 * users, user codes and their state changes in the schema named by VelnonixSchemaName, and
 * activation numbers with their database registrations in the schema named by SeltaniaSchemaName.
 * Each protected virtual method takes the EntityTypeBuilder for one entity type and sets its
 * table, key, column types, names, lengths and required flags. Some methods also set its
 * relationships. The foreign keys chain some tables together: users own codes, codes own state
 * changes, and activation numbers own registrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data
{
    public partial class QlModelBuilder : DbContext
    {
        #region Mappings - Tables

        #region QL EF Projekt - Tables

        /// <summary>
        /// Maps an order as one flat row that carries prices, both addresses and the PayPal fields,
        /// with no foreign keys to other tables.
        /// </summary>
        protected virtual void MapShopOrders(EntityTypeBuilder<EntityClasses.ShopOrders> config)
        {
            // UseSqlOutputClause(false) tells the SQL Server provider not to use an OUTPUT clause
            // when saving changes. This matters for tables with triggers, and generated values
            // such as ID are then read back another way.
            config.ToTable("ShopOrders", schema: VelnonixSchemaName, buildAction: tb => tb.UseSqlOutputClause(false));

            //PKs
            config.HasKey(t => t.ID);
            // The database creates the ID on insert, so a new entity should leave ID at its
            // default value and read the real value after saving.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Properties
            config.Property(t => t.NetPrice).HasColumnType("decimal(18,2)");
            // All four price columns keep two decimal places, so SQL Server rounds a value such as
            // 12.345 to 12.35 when storing it.
            config.Property(t => t.GrossPrice).HasColumnType("decimal(18,2)");
            config.Property(t => t.ShippingPrice).HasColumnType("decimal(18,2)");
            config.Property(t => t.TaxPrice).HasColumnType("decimal(18,2)");
            // Properties listed without settings keep EF's conventional column name and type;
            // listing them only makes the mapping explicit.
            config.Property(t => t.TaxPercent);
            config.Property(t => t.PaymentMethode);
            config.Property(t => t.Created);
            // Maps the flat property to a column whose prefix and field are split by an
            // underscore. IsRequired makes the column NOT NULL, so saving an order without a last
            // name fails.
            config.Property(t => t.InvoiceAddressLastname)
                .HasColumnName("InvoiceAddress_Lastname")
                .IsRequired();
            config.Property(t => t.InvoiceAddressFirstname)
                .HasColumnName("InvoiceAddress_Firstname")
                .IsRequired();
            // Company has no IsRequired call and is the optional part of the invoice address, as
            // is State further down.
            config.Property(t => t.InvoiceAddressCompany)
                .HasColumnName("InvoiceAddress_Company");
            config.Property(t => t.InvoiceAddressCountry)
                .HasColumnName("InvoiceAddress_Country")
                .IsRequired();
            config.Property(t => t.InvoiceAddressState)
                .HasColumnName("InvoiceAddress_State");
            config.Property(t => t.InvoiceAddressStreet)
                .HasColumnName("InvoiceAddress_Street")
                .IsRequired();
            config.Property(t => t.InvoiceAddressPostalCode)
                .HasColumnName("InvoiceAddress_PostalCode")
                .IsRequired();
            config.Property(t => t.InvoiceAddressCity)
                .HasColumnName("InvoiceAddress_City")
                .IsRequired();
            // The shipping address mirrors the invoice address with the same required and optional
            // fields, so the two blocks should be changed together.
            config.Property(t => t.ShippingAddressLastname)
                .HasColumnName("ShippingAddress_Lastname")
                .IsRequired();
            config.Property(t => t.ShippingAddressFirstname)
                .HasColumnName("ShippingAddress_Firstname")
                .IsRequired();
            config.Property(t => t.ShippingAddressCompany)
                .HasColumnName("ShippingAddress_Company");
            config.Property(t => t.ShippingAddressCountry)
                .HasColumnName("ShippingAddress_Country")
                .IsRequired();
            config.Property(t => t.ShippingAddressState)
                .HasColumnName("ShippingAddress_State");
            config.Property(t => t.ShippingAddressStreet)
                .HasColumnName("ShippingAddress_Street")
                .IsRequired();
            config.Property(t => t.ShippingAddressPostalCode)
                .HasColumnName("ShippingAddress_PostalCode")
                .IsRequired();
            config.Property(t => t.ShippingAddressCity)
                .HasColumnName("ShippingAddress_City")
                .IsRequired();
            // The order state, PayPal fields and language take their nullability and type from the
            // entity class alone.
            config.Property(t => t.State);
            config.Property(t => t.PayPalToken);
            config.Property(t => t.PayPalPayerID);
            config.Property(t => t.PayPalState);
            config.Property(t => t.PayPalTransactionID);
            config.Property(t => t.PayPalPayerMessage);
            config.Property(t => t.PayPalPayerContactPhone);
            config.Property(t => t.Language);
        }

        protected virtual void MapUnregisteredUsers(EntityTypeBuilder<EntityClasses.UnregisteredUsers> config)
        {
            // Unregistered users are standalone rows with no relationships configured here.
            config.ToTable("UnregisteredUsers", schema: VelnonixSchemaName, buildAction: tb => tb.UseSqlOutputClause(false));

            //PKs
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Properties
            config.Property(t => t.Lastname).IsRequired();
            config.Property(t => t.Firstname).IsRequired();
            config.Property(t => t.Country);
            config.Property(t => t.State);
            config.Property(t => t.Street);
            config.Property(t => t.PostalCode);
            config.Property(t => t.City);
            config.Property(t => t.PrimaryCommunicationType);
            config.Property(t => t.SecondaryCommunicationType);
            // Only names, email and language are required; address and phone data may be left
            // empty.
            config.Property(t => t.Email).IsRequired();
            config.Property(t => t.Mobilephone);
            config.Property(t => t.Phone);
            config.Property(t => t.Sex);
            // IBAN is capped at 40 characters, so a longer value is rejected by the database.
            config.Property(t => t.IBAN).HasMaxLength(40);
            config.Property(t => t.Language).IsRequired();
        }

        protected virtual void MapUserCodes(EntityTypeBuilder<EntityClasses.UserCodes> config)
        {
            // The key is Code itself and is not generated, so the caller must supply a unique code
            // of at most 12 characters before saving.
            config.ToTable("UserCodes", schema: VelnonixSchemaName, buildAction: tb => tb.UseSqlOutputClause(false));

            //PKs
            config.HasKey(t => t.Code);

            //Properties
            config.Property(t => t.Code).HasMaxLength(12);
            // UserId is required, so every code belongs to a user. The cascade below deletes a
            // user's codes when that user's row is deleted.
            config.Property(t => t.UserId).HasMaxLength(128).IsRequired();
            config.Property(t => t.CreationDate);
            config.Property(t => t.LabelCount);
            config.Property(t => t.Notes);
            config.Property(t => t.DisplayText).HasMaxLength(500);
            config.Property(t => t.ProviderID);
            config.Property(t => t.ProviderState);

            //Foreign Keys
            config.HasOne(t => t.AspNetUsers)
                .WithMany(t => t.UserCodes)
                .HasForeignKey(t => t.UserId)
                .OnDelete(DeleteBehavior.Cascade);

            // No OnDelete is set here, so EF's default applies, and that default depends on
            // whether ProviderID is nullable.
            config.HasOne(t => t.FirmenBase)
                .WithMany(t => t.UserCodes)
                .HasForeignKey(t => t.ProviderID);
        }

        protected virtual void MapUserCodesStateChanges(EntityTypeBuilder<EntityClasses.UserCodesStateChanges> config)
        {
            config.ToTable("UserCodesStateChanges", schema: VelnonixSchemaName, buildAction: tb => tb.UseSqlOutputClause(false));

            //PKs
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Properties
            config.Property(t => t.Code).HasMaxLength(12).IsRequired();
            config.Property(t => t.LostSpecifier);
            config.Property(t => t.State);
            config.Property(t => t.CreationDate);
            // The cascade below deletes a code's state changes with the code. Together with the
            // user cascade, deleting a user removes the user's codes and all their state changes.
            config.Property(t => t.Message);
            config.Property(t => t.CheckedByUsername);

            //Foreign Keys
            config.HasOne(t => t.UserCodes)
                .WithMany(t => t.UserCodesStateChanges)
                .HasForeignKey(t => t.Code)
                .OnDelete(DeleteBehavior.Cascade);
        }

        #endregion

        #region Priletra.life - Tables

        protected virtual void MapPriletraAktivierungsnummern(EntityTypeBuilder<EntityClasses.PriletraAktivierungsnummern> config)
        {
            // These tables live in the second schema, named by SeltaniaSchemaName, but use the
            // same OUTPUT-clause setting as the shop tables.
            config.ToTable("PriletraAktivierungsnummern", schema: SeltaniaSchemaName, buildAction: tb => tb.UseSqlOutputClause(false));

            //PKs
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Properties
            config.Property(t => t.VertragsNr);
            // The activation number is required and limited to 10 characters; the secret next to
            // it may be null and holds up to 50.
            config.Property(t => t.Aktivierungsnummer).HasMaxLength(10).IsRequired();
            config.Property(t => t.AktivierungsSec).HasMaxLength(50);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Sperre);
            config.Property(t => t.SperreGrund);
            config.Property(t => t.SperreKundeninfo);
            // VertragVersion and VertragsNr form a composite foreign key to Vertrag. EF pairs them
            // with the contract's key columns in the order written in the anonymous type.
            config.Property(t => t.VertragVersion);

            //Complex Type: ValueTypeClasses.ZeitraumType
            config.ComplexPropertyValueType(t => t.Aktivierungszeitraum, "Aktivierungszeitraum", false);

            //Technoiche Daten (Provider/Benutzer)
            config.ConfigureTechDatenProperty(true, false);

            //Foreign Keys
            config.HasOne(t => t.Vertrag)
                .WithMany(t => t.PriletraAktivierungsnummern)
                .HasForeignKey(t => new { t.VertragsNr, t.VertragVersion });
        }

        protected virtual void MapPriletraAktivierungsnummernDbReg(EntityTypeBuilder<EntityClasses.PriletraAktivierungsnummernDbReg> config)
        {
            // Each row registers one database for one activation number, together with a customer
            // number and display names.
            config.ToTable("PriletraAktivierungsnummernDbReg", schema: SeltaniaSchemaName, buildAction: tb => tb.UseSqlOutputClause(false));

            //PKs
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Properties
            config.Property(t => t.AktivierungsnummerID);
            config.Property(t => t.DatenbankID);
            config.Property(t => t.KundenNr);
            // Bezeichnung (255) and Anzeigename (100) are required and length-limited, so empty or
            // longer values fail on save.
            config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
            config.Property(t => t.Anzeigename).HasMaxLength(100).IsRequired();

            //Technoiche Daten (Provider/Benutzer)
            config.ConfigureTechDatenProperty(true, false);

            //Foreign Keys
            config.HasOne(t => t.Aktivierungsnummer)
                .WithMany(t => t.DbReg)
                .HasForeignKey(t => t.AktivierungsnummerID)
                .OnDelete(DeleteBehavior.Cascade);

            // Deleting an activation number cascades to its registrations. The link to Datenbank
            // sets no delete behaviour, so EF's default for that relationship applies.
            config.HasOne(t => t.Datenbank)
                .WithMany(t => t.AktivierungsnummernDbReg)
                .HasForeignKey(t => t.DatenbankID);
        }

        #endregion

        #endregion Mappings - Tables
    }
}
