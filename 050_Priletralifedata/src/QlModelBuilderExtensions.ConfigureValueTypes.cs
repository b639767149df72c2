/*
 * Maps value-type properties of entities onto columns of the owning entity's table, using EF
 * Core's ComplexProperty builder or, where chosen, OwnsOne. Each method takes the entity builder,
 * an expression that selects the value-typed property, and either a column prefix or fixed column
 * names. Inside the configuration lambda, each member column is named by joining the prefix and
 * the member name, and most get a length or SQL type limit. Nested values inside SepaAccount are
 * handed on to ComplexPropertyValueType with a longer prefix. The TechDaten mappings use the fixed
 * prefix "TechDaten" and a UseCompatibility flag that turns database defaults off.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.ValueTypeClasses;
using System.Linq.Expressions;

namespace Priletra.life.data
{
    /// <summary>
    /// StrongType-Properties konfigurieren.
    /// </summary>
    internal static partial class QlModelBuilderExtensions
    {
        /// <summary>
        /// SepaAccount als Complex-Property konfigurieren.
        /// </summary>
        /// <param name="b">Owner-Entity</param>
        /// <param name="propertyExpression">Eigenschaft</param>
        /// <param name="columnNamePrefix">Prefix für Columns</param>
        private static void ConfigureSepaAccount<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, SepaAccount?>> propertyExpression, string columnNamePrefix)
            where TEntity : class
        {
            // Inside this lambda, b is the complex-property builder for SepaAccount, not the outer
            // entity builder it shadows. With columnNamePrefix "Empf", Currency maps to the column
            // "EmpfCurrency".
            b.ComplexProperty(propertyExpression, b =>
            {
                // Three characters is enough for a three-letter currency code such as EUR.
                b.Property(t => t.Currency).HasColumnName($"{columnNamePrefix}{nameof(SepaAccount.Currency)}").HasMaxLength(3); 
                // This IBAN column allows 34 characters, as BankkontoType does.
                b.Property(t => t.IBAN).HasColumnName($"{columnNamePrefix}{nameof(SepaAccount.IBAN)}").HasMaxLength(34); 
                b.Property(t => t.Name).HasColumnName($"{columnNamePrefix}{nameof(SepaAccount.Name)}").HasMaxLength(70); 
                b.Property(t => t.OtherId).HasColumnName($"{columnNamePrefix}{nameof(SepaAccount.OtherId)}").HasMaxLength(30); 
                b.Property(t => t.OtherSchemeNameCode).HasColumnName($"{columnNamePrefix}{nameof(SepaAccount.OtherSchemeNameCode)}").HasMaxLength(50); 
                b.Property(t => t.TypeCode).HasColumnName($"{columnNamePrefix}{nameof(SepaAccount.TypeCode)}").HasMaxLength(50); 
                // The nested Owner and Servicer values get a prefix made from the outer prefix
                // plus the member name. For example, "Empf" gives "EmpfOwner", which is then
                // passed down as the prefix for their own columns.
                ComplexPropertyValueType(b, t => t.Owner, $"{columnNamePrefix}{nameof(SepaAccount.Owner)}");
                ComplexPropertyValueType(b, t => t.Servicer, $"{columnNamePrefix}{nameof(SepaAccount.Servicer)}");

                // This marks the complex property itself as required, separately from the rules on
                // its member columns.
                b.IsRequired();
            });
        }

        private static void ConfigureBankkontoType<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, BankkontoType?>> propertyExpression, string columnNamePrefix)
            where TEntity : class
        {
            // The column names follow the same prefix-plus-member-name scheme as SepaAccount.
            // Members configured without HasMaxLength, such as Bemerkungen, get no length limit
            // here.
            b.ComplexProperty(propertyExpression, b =>
            {
                b.Property(t => t.Ausführungsmodalität).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Ausführungsmodalität)}"); 
                // Eight characters matches the length of a German bank code.
                b.Property(t => t.Bankleitzahl).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Bankleitzahl)}").HasMaxLength(8); 
                b.Property(t => t.Bemerkungen).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Bemerkungen)}"); 
                b.Property(t => t.GläubigerID).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.GläubigerID)}").HasMaxLength(30); 
                // Gültigkeit is nested, so it is configured through ComplexPropertyValueType with
                // prefix + "Gültigkeit" rather than as a single column.
                ComplexPropertyValueType(b, t => t.Gültigkeit, $"{columnNamePrefix}{nameof(BankkontoType.Gültigkeit)}");
                b.Property(t => t.IBAN).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.IBAN)}").HasMaxLength(34); 
                b.Property(t => t.Inhaber).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Inhaber)}").HasMaxLength(200); 
                b.Property(t => t.Institut).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Institut)}").HasMaxLength(100); 
                b.Property(t => t.Kontoklasse).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Kontoklasse)}"); 
                b.Property(t => t.Mandatsart).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Mandatsart)}"); 
                b.Property(t => t.Nummer).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.Nummer)}").HasMaxLength(30); 
                b.Property(t => t.SepaLastschriftmandat).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.SepaLastschriftmandat)}"); 
                b.Property(t => t.SepaLastschriftmandatDatum).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.SepaLastschriftmandatDatum)}"); 
                // Eleven characters is the longest form of a BIC; the eight-character form also
                // fits.
                b.Property(t => t.SWIFT).HasColumnName($"{columnNamePrefix}{nameof(BankkontoType.SWIFT)}").HasMaxLength(11);

                b.IsRequired();
            });
        }

        private static void ConfigureSaldoType<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, SaldoType?>> propertyExpression, string columnNamePrefix)
            where TEntity : class
        {
            // A balance is stored as amount, booking date, a one-character SH flag and a currency
            // code, all under the caller's prefix.
            b.ComplexProperty(propertyExpression, b =>
            {
                // decimal(18,2) keeps two decimal places and at most 16 digits before the point.
                // Amounts with finer fractions do not fit the column's scale.
                b.Property(t => t.Betrag).HasColumnName($"{columnNamePrefix}{nameof(SaldoType.Betrag)}").HasColumnType("decimal(18,2)");
                b.Property(t => t.Buchungsdatum).HasColumnName($"{columnNamePrefix}{nameof(SaldoType.Buchungsdatum)}"); 
                b.Property(t => t.SH).HasColumnName($"{columnNamePrefix}{nameof(SaldoType.SH)}").HasMaxLength(1);
                b.Property(t => t.Währung).HasColumnName($"{columnNamePrefix}{nameof(SaldoType.Währung)}").HasMaxLength(3);

                b.IsRequired();
            });
        }

        private static void ConfigureIntegerRange<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, IntegerRange?>> propertyExpression, string columnNamePrefix)
            where TEntity : class
        {
            b.ComplexProperty(propertyExpression, b =>
            {
                // The bounds are mapped as plain columns without a length or required setting, so
                // their nullability follows the CLR types of From and To.
                b.Property(t => t.From).HasColumnName($"{columnNamePrefix}{nameof(IntegerRange.From)}"); 
                b.Property(t => t.To).HasColumnName($"{columnNamePrefix}{nameof(IntegerRange.To)}");

                b.IsRequired();
            });
        }

        private static void ConfigureTechDatenType<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, TechDatenType?>> propertyExpression, bool UseCompatibility)
            where TEntity : class
        {
            // All column names here are fixed to "TechDaten" + member name and take no caller
            // prefix. An entity therefore maps only one TechDatenType property this way without a
            // name clash.
            b.ComplexProperty(propertyExpression, b =>
            {
                // When UseCompatibility is true, the required columns get no database default and
                // the application must supply every value. When it is false, Archiviert and
                // Geloescht default to false, ErstelltDatum to GETDATE() and ErstelltUser to
                // "SYS".
                if (UseCompatibility)
                    b.Property(t => t.Archiviert).HasColumnName($"TechDaten{nameof(TechDatenType.Archiviert)}").IsRequired();
                else
                    b.Property(t => t.Archiviert).HasColumnName($"TechDaten{nameof(TechDatenType.Archiviert)}").HasDefaultValue(false).IsRequired();

                b.Property(t => t.ArchiviertDatum).HasColumnName($"TechDaten{nameof(TechDatenType.ArchiviertDatum)}"); 
                b.Property(t => t.ArchiviertUser).HasColumnName($"TechDaten{nameof(TechDatenType.ArchiviertUser)}"); 

                // GETDATE() is a SQL Server function, so this default ties the schema to SQL
                // Server. EF Core uses a configured default when the property still holds its CLR
                // default at insert, so an unset ErstelltDatum is filled in by the database.
                if (UseCompatibility)
                    b.Property(t => t.ErstelltDatum).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltDatum)}").IsRequired();
                else
                    b.Property(t => t.ErstelltDatum).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltDatum)}").HasDefaultValueSql("GETDATE()").IsRequired();

                // With the default, a null ErstelltUser is stored as "SYS" rather than rejected.
                if (UseCompatibility)
                    b.Property(t => t.ErstelltUser).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltUser)}").IsRequired();
                else
                    b.Property(t => t.ErstelltUser).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltUser)}").HasDefaultValue("SYS").IsRequired();

                b.Property(t => t.GeaendertDatum).HasColumnName($"TechDaten{nameof(TechDatenType.GeaendertDatum)}"); 
                b.Property(t => t.GeaendertUser).HasColumnName($"TechDaten{nameof(TechDatenType.GeaendertUser)}"); 
                b.Property(t => t.GeloeschtDatum).HasColumnName($"TechDaten{nameof(TechDatenType.GeloeschtDatum)}"); 
                b.Property(t => t.GeloeschtUser).HasColumnName($"TechDaten{nameof(TechDatenType.GeloeschtUser)}"); 

                if (UseCompatibility)
                    b.Property(t => t.Geloescht).HasColumnName($"TechDaten{nameof(TechDatenType.Geloescht)}").IsRequired();
                else
                    b.Property(t => t.Geloescht).HasColumnName($"TechDaten{nameof(TechDatenType.Geloescht)}").HasDefaultValue(false).IsRequired();
                
                // The two V5 columns are optional pass-through fields with no length limit.
                b.Property(t => t.V5DbName).HasColumnName($"TechDaten{nameof(TechDatenType.V5DbName)}"); 
                b.Property(t => t.V5ID).HasColumnName($"TechDaten{nameof(TechDatenType.V5ID)}"); 

                // Unlike the owned variant below, this mapping also marks the TechDatenType
                // property itself as required.
                b.IsRequired();
            });
        }

        private static void ConfigureOwnedTechDatenType<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, TechDatenType?>> propertyExpression, bool UseCompatibility)
            where TEntity : class
        {
            // This maps the same TechDaten columns and defaults as ConfigureTechDatenType, but as
            // an owned type through OwnsOne, and it does not mark the navigation as required. A
            // column added in one method must also be added to the other to keep the two in step.
            b.OwnsOne(propertyExpression, b =>
            {
                if (UseCompatibility)
                    b.Property(t => t.Archiviert).HasColumnName($"TechDaten{nameof(TechDatenType.Archiviert)}").IsRequired();
                else
                    b.Property(t => t.Archiviert).HasColumnName($"TechDaten{nameof(TechDatenType.Archiviert)}").HasDefaultValue(false).IsRequired();

                b.Property(t => t.ArchiviertDatum).HasColumnName($"TechDaten{nameof(TechDatenType.ArchiviertDatum)}"); 
                b.Property(t => t.ArchiviertUser).HasColumnName($"TechDaten{nameof(TechDatenType.ArchiviertUser)}"); 

                if (UseCompatibility)
                    b.Property(t => t.ErstelltDatum).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltDatum)}").IsRequired();
                else
                    b.Property(t => t.ErstelltDatum).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltDatum)}").HasDefaultValueSql("GETDATE()").IsRequired();

                if (UseCompatibility)
                    b.Property(t => t.ErstelltUser).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltUser)}").IsRequired();
                else
                    b.Property(t => t.ErstelltUser).HasColumnName($"TechDaten{nameof(TechDatenType.ErstelltUser)}").HasDefaultValue("SYS").IsRequired();

                b.Property(t => t.GeaendertDatum).HasColumnName($"TechDaten{nameof(TechDatenType.GeaendertDatum)}"); 
                b.Property(t => t.GeaendertUser).HasColumnName($"TechDaten{nameof(TechDatenType.GeaendertUser)}"); 
                b.Property(t => t.GeloeschtDatum).HasColumnName($"TechDaten{nameof(TechDatenType.GeloeschtDatum)}"); 
                b.Property(t => t.GeloeschtUser).HasColumnName($"TechDaten{nameof(TechDatenType.GeloeschtUser)}"); 

                if (UseCompatibility)
                    b.Property(t => t.Geloescht).HasColumnName($"TechDaten{nameof(TechDatenType.Geloescht)}").IsRequired();
                else
                    b.Property(t => t.Geloescht).HasColumnName($"TechDaten{nameof(TechDatenType.Geloescht)}").HasDefaultValue(false).IsRequired();

                b.Property(t => t.V5DbName).HasColumnName($"TechDaten{nameof(TechDatenType.V5DbName)}"); 
                b.Property(t => t.V5ID).HasColumnName($"TechDaten{nameof(TechDatenType.V5ID)}"); 
            });
        }

        private static void ConfigureZeitraumType<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, ZeitraumType?>> propertyExpression, string columnNamePrefix, bool asOwned)
            where TEntity : class
        {
            // asOwned chooses between an owned navigation and a complex property. Both map Von and
            // Bis to nullable columns, e.g. prefix "Gueltig" gives "GueltigVon" and "GueltigBis".
            if (asOwned)
                b.OwnsOne(propertyExpression, b =>
                {
                    // IsRequired(false) lets an open-ended range keep either bound empty.
                    b.Property(x => x.Von).HasColumnName($"{columnNamePrefix}Von").IsRequired(false);
                    b.Property(x => x.Bis).HasColumnName($"{columnNamePrefix}Bis").IsRequired(false);
                });
            else
                b.ComplexProperty(propertyExpression, b =>
                {
                    b.Property(x => x.Von).HasColumnName($"{columnNamePrefix}Von").IsRequired(false);
                    b.Property(x => x.Bis).HasColumnName($"{columnNamePrefix}Bis").IsRequired(false);
                    // Only the complex branch marks the ZeitraumType value as required, while its
                    // two columns stay optional.
                    b.IsRequired(required: true);
                });
        }

        /// <summary>
        /// This overload takes the two column names as given, without adding a prefix, for tables
        /// whose names don't follow the prefix + "Von"/"Bis" pattern.
        /// </summary>
        private static void ConfigureZeitraumType<TEntity>(this EntityTypeBuilder<TEntity> b, Expression<Func<TEntity, ZeitraumType?>> propertyExpression, string columnNameVon, string columnNameBis, bool asOwned)
            where TEntity : class
        {
            if (asOwned)
                b.OwnsOne(propertyExpression, b =>
                {
                    // The interpolation returns the name unchanged, so columnNameVon is used
                    // exactly as passed.
                    b.Property(x => x.Von).HasColumnName($"{columnNameVon}").IsRequired(false);
                    b.Property(x => x.Bis).HasColumnName($"{columnNameBis}").IsRequired(false);
                });
            else
                b.ComplexProperty(propertyExpression, b =>
                {
                    b.Property(x => x.Von).HasColumnName($"{columnNameVon}").IsRequired(false);
                    b.Property(x => x.Bis).HasColumnName($"{columnNameBis}").IsRequired(false);
                    // As in the prefix overload, the complex form requires the container while
                    // both bounds may be null.
                    b.IsRequired(required: true);
                });
        }
    }
}
