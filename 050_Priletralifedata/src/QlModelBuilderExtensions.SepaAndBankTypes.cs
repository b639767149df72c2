/*
 * Configures how several banking and SEPA value types are stored as EF Core complex properties,
 * flattening each one into columns of the owning table. Every method calls ComplexProperty on the
 * given builder, names each column as the supplied prefix plus the C# property name, caps string
 * lengths with HasMaxLength, marks the complex property as required, and returns the same builder
 * so calls can be chained. The entity-level overloads map a complex property directly on an
 * entity. The ComplexPropertyBuilder overloads let one mapping nest another value type inside a
 * complex property, and the prefix grows at each level. The compiler picks the overload from the
 * builder type and from the lambda's return type.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
  internal static partial class QlModelBuilderExtensions
  {
    /// <summary>
    /// Key name for a custom model annotation. Because it is a static readonly field of the partial
    /// class, any part of the class can reference it.
    /// </summary>
    private static readonly string READONLY_ANNOTATION = "custom:readonly";

    /// <summary>
    /// Maps a SepaPartyIdentification that is nested inside another complex property. It is called
    /// from within a parent's ComplexProperty lambda, where the builder is a ComplexPropertyBuilder
    /// rather than an EntityTypeBuilder. Its column names and lengths must stay identical to the
    /// entity-level overload below; otherwise the same type would be laid out differently depending
    /// on where it is embedded.
    /// </summary>
    internal static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(
      this ComplexPropertyBuilder<TComplex> builder,
      Expression<Func<TComplex, SepaPartyIdentification>> propertyExpression, string columnNamePrefix)
      where TComplex : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        // Column names are set explicitly, so each embedded instance needs its own prefix to keep
        // names distinct. For example, the prefix "Creditor" gives
        // "CreditorBankPartyIdentification".
        b.Property(t => t.BankPartyIdentification)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BankPartyIdentification)).HasMaxLength(50);
        // 11 covers the longer of the two BIC forms, which have 8 or 11 characters.
        b.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BIC))
          .HasMaxLength(11);
        b.Property(t => t.CreditorSchemeIdentification)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.CreditorSchemeIdentification))
          .HasMaxLength(30);
        b.Property(t => t.EBICSPartnerId).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.EBICSPartnerId))
          .HasMaxLength(50);
        b.Property(t => t.Issuer).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Issuer))
          .HasMaxLength(70);
        b.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Name)).HasMaxLength(70);
        b.Property(t => t.OtherIdentification)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.OtherIdentification)).HasMaxLength(70);
        b.Property(t => t.SchemeNameCode)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.SchemeNameCode)).HasMaxLength(50);
        b.Property(t => t.SchemeNameProprietary).HasColumnName(columnNamePrefix +
                                                               nameof(SepaPartyIdentification
                                                                 .SchemeNameProprietary)).HasMaxLength(50);
        // Marks the complex property itself as required, so the parent is expected to hold an
        // instance rather than null.
        b.IsRequired();
      });
      return builder;
    }

    /// <summary>
    /// Entity-level counterpart of the previous method. It applies the same columns and limits
    /// directly to a property of the entity.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(
      this EntityTypeBuilder<TEntity> builder,
      Expression<Func<TEntity, SepaPartyIdentification>> propertyExpression, string columnNamePrefix)
      where TEntity : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        b.Property(t => t.BankPartyIdentification)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BankPartyIdentification)).HasMaxLength(50);
        b.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BIC))
          .HasMaxLength(11);
        b.Property(t => t.CreditorSchemeIdentification)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.CreditorSchemeIdentification))
          .HasMaxLength(30);
        b.Property(t => t.EBICSPartnerId).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.EBICSPartnerId))
          .HasMaxLength(50);
        b.Property(t => t.Issuer).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Issuer))
          .HasMaxLength(70);
        b.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Name)).HasMaxLength(70);
        b.Property(t => t.OtherIdentification)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.OtherIdentification)).HasMaxLength(70);
        b.Property(t => t.SchemeNameCode)
          .HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.SchemeNameCode)).HasMaxLength(50);
        b.Property(t => t.SchemeNameProprietary).HasColumnName(columnNamePrefix +
                                                               nameof(SepaPartyIdentification
                                                                 .SchemeNameProprietary)).HasMaxLength(50);
        b.IsRequired();
      });
      return builder;
    }

    /// <summary>
    /// Maps SepaFinancialInstitutionIdentification on an entity. Its field set differs from the
    /// party type: it has a clearing member id, other id and issuer, and a VAT id instead of the
    /// scheme and EBICS fields.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(
      this EntityTypeBuilder<TEntity> builder,
      Expression<Func<TEntity, SepaFinancialInstitutionIdentification>> propertyExpression, string columnNamePrefix)
      where TEntity : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        // nameof yields only the member name, so referencing SepaPartyIdentification here still
        // produces prefix + "BIC". This is the same column name that this type's own member would
        // give, and the same holds for Name below.
        b.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BIC))
          .HasMaxLength(11);
        b.Property(t => t.ClearingSystemMemberIdentification).HasColumnName(columnNamePrefix +
                                                                            nameof(SepaFinancialInstitutionIdentification
                                                                              .ClearingSystemMemberIdentification))
          .HasMaxLength(50);
        b.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Name)).HasMaxLength(70);
        b.Property(t => t.OtherId).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.OtherId))
          .HasMaxLength(50);
        b.Property(t => t.OtherIssuer).HasColumnName(columnNamePrefix +
                                                     nameof(SepaFinancialInstitutionIdentification.OtherIssuer))
          .HasMaxLength(50);
        b.Property(t => t.VatID).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.VatID))
          .HasMaxLength(30);
        b.IsRequired();
      });
      return builder;
    }

    /// <summary>
    /// Nested counterpart of the financial institution mapping, used when the type sits inside
    /// another complex property. Both versions must be kept in step.
    /// </summary>
    internal static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(
      this ComplexPropertyBuilder<TComplex> builder,
      Expression<Func<TComplex, SepaFinancialInstitutionIdentification>> propertyExpression, string columnNamePrefix)
      where TComplex : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        b.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BIC))
          .HasMaxLength(11);
        b.Property(t => t.ClearingSystemMemberIdentification).HasColumnName(columnNamePrefix +
                                                                            nameof(SepaFinancialInstitutionIdentification
                                                                              .ClearingSystemMemberIdentification))
          .HasMaxLength(50);
        b.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Name)).HasMaxLength(70);
        b.Property(t => t.OtherId).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.OtherId))
          .HasMaxLength(50);
        b.Property(t => t.OtherIssuer).HasColumnName(columnNamePrefix +
                                                     nameof(SepaFinancialInstitutionIdentification.OtherIssuer))
          .HasMaxLength(50);
        b.Property(t => t.VatID).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.VatID))
          .HasMaxLength(30);
        b.IsRequired();
      });
      return builder;
    }

    /// <summary>
    /// Maps a SepaAccount on an entity, including its Owner and Servicer. Both are flattened into
    /// the same table under longer prefixes.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(
      this EntityTypeBuilder<TEntity> builder,
      Expression<Func<TEntity, SepaAccount>> propertyExpression, string columnNamePrefix)
      where TEntity : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        // Length 3 fits a three-letter ISO 4217 code. The IBAN below allows up to 34 characters,
        // the maximum IBAN length.
        b.Property(t => t.Currency)
          .HasColumnName(columnNamePrefix + nameof(SepaAccount.Currency)).HasMaxLength(3);
        b.Property(t => t.IBAN).HasColumnName(columnNamePrefix + nameof(SepaAccount.IBAN))
          .HasMaxLength(34);
        b.Property(t => t.Name)
          .HasColumnName(columnNamePrefix + nameof(SepaAccount.Name)).HasMaxLength(70);
        b.Property(t => t.OtherId)
          .HasColumnName(columnNamePrefix + nameof(SepaAccount.OtherId)).HasMaxLength(30);
        b.Property(t => t.OtherSchemeNameCode)
          .HasColumnName(columnNamePrefix + nameof(SepaAccount.OtherSchemeNameCode)).HasMaxLength(50);
        b.Property(t => t.TypeCode)
          .HasColumnName(columnNamePrefix + nameof(SepaAccount.TypeCode)).HasMaxLength(50);
        // Inside this lambda, b is a ComplexPropertyBuilder<SepaAccount>, so these calls resolve
        // to the ComplexPropertyBuilder overload that matches the type of Owner or Servicer. The
        // prefixes chain: with the prefix "Debtor", the owner's name column becomes
        // "DebtorOwnerName".
        b.ComplexPropertyValueType(t => t.Owner, columnNamePrefix + nameof(SepaAccount.Owner));
        b.ComplexPropertyValueType(t => t.Servicer, columnNamePrefix + nameof(SepaAccount.Servicer));
        b.IsRequired();
      });
      return builder;
    }

    /// <summary>
    /// Maps BankkontoType on an entity. Properties configured without HasMaxLength or a column
    /// type, such as Bemerkungen or the mandate date, keep whatever column type EF Core's
    /// conventions and the provider assign.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(
      this EntityTypeBuilder<TEntity> builder,
      Expression<Func<TEntity, BankkontoType>> propertyExpression, string columnNamePrefix)
      where TEntity : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        b.Property(t => t.Ausführungsmodalität).HasColumnName(columnNamePrefix + nameof(BankkontoType.Ausführungsmodalität));
        // 8 matches the length of the eight-digit German bank code.
        b.Property(t => t.Bankleitzahl).HasColumnName(columnNamePrefix + nameof(BankkontoType.Bankleitzahl))
          .HasMaxLength(8);
        b.Property(t => t.Bemerkungen).HasColumnName(columnNamePrefix + nameof(BankkontoType.Bemerkungen));
        b.Property(t => t.GläubigerID).HasColumnName(columnNamePrefix + nameof(BankkontoType.GläubigerID))
          .HasMaxLength(30);
        // Gültigkeit is nested through a ComplexPropertyBuilder overload for its own type. Its
        // columns start with prefix + "Gültigkeit", followed by that overload's own suffixes.
        b.ComplexPropertyValueType(t => t.Gültigkeit, columnNamePrefix + nameof(BankkontoType.Gültigkeit));
        // This IBAN allows 34 characters, the same as the IBAN in the account mapping above.
        // Values longer than the limit do not fit the column.
        b.Property(t => t.IBAN).HasColumnName(columnNamePrefix + nameof(BankkontoType.IBAN))
          .HasMaxLength(34);
        // Holder and institute names allow 200 and 100 characters, wider than the 70 used for the
        // SEPA names above.
        b.Property(t => t.Inhaber).HasColumnName(columnNamePrefix + nameof(BankkontoType.Inhaber))
          .HasMaxLength(200);
        b.Property(t => t.Institut).HasColumnName(columnNamePrefix + nameof(BankkontoType.Institut))
          .HasMaxLength(100);
        b.Property(t => t.Kontoklasse).HasColumnName(columnNamePrefix + nameof(BankkontoType.Kontoklasse));
        b.Property(t => t.Mandatsart).HasColumnName(columnNamePrefix + nameof(BankkontoType.Mandatsart));
        b.Property(t => t.Nummer).HasColumnName(columnNamePrefix + nameof(BankkontoType.Nummer))
          .HasMaxLength(30);
        b.Property(t => t.SepaLastschriftmandat).HasColumnName(columnNamePrefix + nameof(BankkontoType.SepaLastschriftmandat));
        b.Property(t => t.SepaLastschriftmandatDatum).HasColumnName(columnNamePrefix + nameof(BankkontoType.SepaLastschriftmandatDatum));
        // Same 11-character limit as the BIC columns.
        b.Property(t => t.SWIFT).HasColumnName(columnNamePrefix + nameof(BankkontoType.SWIFT))
          .HasMaxLength(11);
        b.IsRequired();
      });
      return builder;
    }

    /// <summary>
    /// Maps SaldoType on an entity. Only an entity-level overload is defined here, so a SaldoType
    /// nested inside another complex property cannot use this method.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(
      this EntityTypeBuilder<TEntity> builder,
      Expression<Func<TEntity, SaldoType>> propertyExpression, string columnNamePrefix)
      where TEntity : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        // decimal(18,2) holds 18 digits, of which 2 follow the point, so amounts up to
        // 9999999999999999.99 fit. The explicit type fixes the precision instead of leaving it to
        // the provider default.
        b.Property(t => t.Betrag).HasColumnName(columnNamePrefix + nameof(SaldoType.Betrag))
          .HasColumnType("decimal(18,2)");
        b.Property(t => t.Buchungsdatum).HasColumnName(columnNamePrefix + nameof(SaldoType.Buchungsdatum));
        // SH holds one character per value. Währung below is limited to 3 characters, like the
        // SEPA currency column.
        b.Property(t => t.SH).HasColumnName(columnNamePrefix + nameof(SaldoType.SH))
          .HasMaxLength(1);
        b.Property(t => t.Währung).HasColumnName(columnNamePrefix + nameof(SaldoType.Währung))
          .HasMaxLength(3);
        b.IsRequired();
      });
      return builder;
    }

    /// <summary>
    /// Maps an IntegerRange as two columns, prefix + "From" and prefix + "To"; with the prefix
    /// "Age" these are AgeFrom and AgeTo. No bound or ordering between From and To is configured
    /// here.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(
      this EntityTypeBuilder<TEntity> builder,
      Expression<Func<TEntity, IntegerRange>> propertyExpression, string columnNamePrefix)
      where TEntity : class
    {
      builder.ComplexProperty(propertyExpression, b =>
      {
        b.Property(t => t.From).HasColumnName(columnNamePrefix + nameof(IntegerRange.From));
        b.Property(t => t.To).HasColumnName(columnNamePrefix + nameof(IntegerRange.To));
        b.IsRequired();
      });
      return builder;
    }
  }
}
