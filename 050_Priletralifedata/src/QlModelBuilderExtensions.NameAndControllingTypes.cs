/*
 * Flattens value-type properties of an entity into columns of the entity's own table during EF
 * Core model configuration. Each overload maps one value type, and every column name is a
 * caller-given prefix joined to a member name. Overloads on EntityTypeBuilder configure top-level
 * properties. Overloads on ComplexPropertyBuilder configure value types nested inside another
 * complex property, and the outer overloads call them from inside their configuration lambdas.
 * Every overload marks the mapped value as required and returns the builder it received, so calls
 * can be chained.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.ValueTypeClasses;

using System.Linq.Expressions;

namespace Priletra.life.data;

internal static partial class QlModelBuilderExtensions
{
    /// <summary>
    /// AsOwnedType chooses between an owned entity type and a complex property, and both branches
    /// map the same four columns with the same lengths. For example, prefix "Kunde" yields columns
    /// KundeAnrede, KundeNachname, KundeTitel and KundeVorname.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, NameType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false) where TEntity : class
    {
        if (AsOwnedType)
        {
            // OwnsOne maps the value as an owned type, which by default shares the owner's table.
            // The explicit column names keep the same schema as the complex-property branch.
            builder.OwnsOne(propertyExpression, b =>
            {
                b.Property(t => t.Anrede).HasColumnName(columnNamePrefix + "Anrede").HasMaxLength(50);
                b.Property(t => t.Nachname).HasColumnName(columnNamePrefix + "Nachname").HasMaxLength(100);
                b.Property(t => t.Titel).HasColumnName(columnNamePrefix + "Titel").HasMaxLength(50);
                b.Property(t => t.Vorname).HasColumnName(columnNamePrefix + "Vorname").HasMaxLength(100);
            });

            // Owned navigations are optional by default, so this makes EF Core require the owned
            // instance to be present.
            builder.Navigation(propertyExpression).IsRequired();
        }
        else
        {
            builder.ComplexProperty(propertyExpression, b =>
            {
                // Column names and max lengths here must stay identical to the owned branch, or
                // switching AsOwnedType changes the database schema.
                b.Property(t => t.Anrede).HasColumnName(columnNamePrefix + "Anrede").HasMaxLength(50);
                b.Property(t => t.Nachname).HasColumnName(columnNamePrefix + "Nachname").HasMaxLength(100);
                b.Property(t => t.Titel).HasColumnName(columnNamePrefix + "Titel").HasMaxLength(50);
                b.Property(t => t.Vorname).HasColumnName(columnNamePrefix + "Vorname").HasMaxLength(100);

                b.IsRequired();
            });
        }

        return builder;
    }

    /// <summary>
    /// Follows the same owned-or-complex choice as the name overload, but sets no max length, so
    /// the column type follows the provider's default for the property type.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, FirmennameType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false) where TEntity : class
    {
        if (AsOwnedType)
        {
            builder.OwnsOne(propertyExpression, b =>
            {
                b.Property(t => t.Name1).HasColumnName(columnNamePrefix + "Name1");
                b.Property(t => t.Name2).HasColumnName(columnNamePrefix + "Name2");
            });

            builder.Navigation(propertyExpression).IsRequired();
        }
        else
        {
            builder.ComplexProperty(propertyExpression, b =>
            {
                b.Property(t => t.Name1).HasColumnName(columnNamePrefix + "Name1");
                b.Property(t => t.Name2).HasColumnName(columnNamePrefix + "Name2");

                b.IsRequired();
            });
        }

        return builder;
    }

    /// <summary>
    /// Maps the two levels L1 and L2 by appending the level name to the prefix. For example, prefix
    /// "C" gives columns such as CL1Benutzer and CL2Termin.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, ControllingType>> propertyExpression, string columnNamePrefix) where TEntity : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            // Here b is a ComplexPropertyBuilder, so this call resolves to the
            // ControllingLevelType overload below and is not a recursive call to this method.
            b.ComplexPropertyValueType(t => t.L1, $"{columnNamePrefix}L1");
            b.ComplexPropertyValueType(t => t.L2, $"{columnNamePrefix}L2");
            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// Extends ComplexPropertyBuilder rather than EntityTypeBuilder, so it can only configure a
    /// value type that sits inside an already configured complex property.
    /// </summary>
    internal static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> builder, Expression<Func<TComplex, ControllingLevelType>> propertyExpression, string columnNamePrefix) where TComplex : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(t => t.Benutzer).HasColumnName(columnNamePrefix + "Benutzer");
            b.Property(t => t.StatusDatum).HasColumnName(columnNamePrefix + "StatusDatum");
            b.Property(t => t.StatusProzent).HasColumnName(columnNamePrefix + "StatusProzent");
            b.Property(t => t.StatusText).HasColumnName(columnNamePrefix + "StatusText");
            b.Property(t => t.StatusWert).HasColumnName(columnNamePrefix + "StatusWert");
            b.Property(t => t.Termin).HasColumnName(columnNamePrefix + "Termin");

            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// Maps its own columns and then a nested number value that shares the same prefix.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, MassnahmeTyp>> propertyExpression, string columnNamePrefix) where TEntity : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(t => t.Bezeichnung).HasColumnName(columnNamePrefix + "Bezeichnung").HasMaxLength(64);
            b.Property(t => t.CoSachID).HasColumnName(columnNamePrefix + "CoSachID");
            b.Property(t => t.LosLfdNr).HasColumnName(columnNamePrefix + "LosLfdNr");
            b.Property(t => t.LosNr).HasColumnName(columnNamePrefix + "LosNr");
            b.Property(t => t.VergabeNr).HasColumnName(columnNamePrefix + "VergabeNr").HasMaxLength(30);
            // The prefix is passed on unchanged, so the nested columns sit beside this type's own
            // columns. With prefix "M", examples are MBezeichnung next to MLfdNr and MQuelle.
            // Member names of the two types must therefore not collide.
            b.ComplexPropertyValueType(t => t.Massnahmenummer, columnNamePrefix);
            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// Maps four columns with no length limits, and is reached through nested calls on a complex
    /// builder.
    /// </summary>
    internal static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> builder, Expression<Func<TComplex, MRF>> propertyExpression, string columnNamePrefix) where TComplex : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(t => t.AANr).HasColumnName(columnNamePrefix + "AANr");
            b.Property(t => t.Jahr).HasColumnName(columnNamePrefix + "Jahr");
            b.Property(t => t.LfdNr).HasColumnName(columnNamePrefix + "LfdNr");
            b.Property(t => t.Quelle).HasColumnName(columnNamePrefix + "Quelle");

            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// Bezeichnung is configured inline rather than through a helper. Its columns get the extra
    /// part "Bezeichnung", for example prefix "T" gives TBezeichnungName, while Traegernummer gets
    /// the part "Traegernummer", for example TTraegernummerAANr.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, TraegerTyp>> propertyExpression, string columnNamePrefix) where TEntity : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            // The inner lambda's t refers to the Bezeichnung value, not to the outer value.
            b.ComplexProperty(t => t.Bezeichnung, bb =>
            {
                bb.Property(t => t.Name).HasColumnName(columnNamePrefix + "BezeichnungName").HasMaxLength(64);
                bb.Property(t => t.Zusatz).HasColumnName(columnNamePrefix + "BezeichnungZusatz").HasMaxLength(64);
                // Marks the nested Bezeichnung as required on its own, because the outer
                // IsRequired applies only to the outer complex property.
                bb.IsRequired();
            });

            b.Property(t => t.CoSachID).HasColumnName(columnNamePrefix + "CoSachID");
            b.ComplexPropertyValueType(t => t.Traegernummer, $"{columnNamePrefix}Traegernummer");
            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// Same column layout as the MRF overload except that it has no Jahr column.
    /// </summary>
    internal static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> builder, Expression<Func<TComplex, TRF>> propertyExpression, string columnNamePrefix) where TComplex : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(t => t.AANr).HasColumnName(columnNamePrefix + "AANr");
            b.Property(t => t.LfdNr).HasColumnName(columnNamePrefix + "LfdNr");
            b.Property(t => t.Quelle).HasColumnName(columnNamePrefix + "Quelle");

            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// The max lengths bound the stored text. For example, Arbeitsamtsnummer holds at most 3
    /// characters and Kundennummer at most 10.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, KundeTyp>> propertyExpression, string columnNamePrefix) where TEntity : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(t => t.Arbeitsamtsnummer).HasColumnName(columnNamePrefix + "Arbeitsamtsnummer").HasMaxLength(3);
            b.Property(t => t.CoSachID).HasColumnName(columnNamePrefix + "CoSachID");
            b.Property(t => t.Geschlecht).HasColumnName(columnNamePrefix + "Geschlecht");
            b.Property(t => t.Kundennummer).HasColumnName(columnNamePrefix + "Kundennummer").HasMaxLength(10);
            b.Property(t => t.Name).HasColumnName(columnNamePrefix + "Name").HasMaxLength(64);
            b.Property(t => t.Vorname).HasColumnName(columnNamePrefix + "Vorname").HasMaxLength(64);
            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// Stores each of the four version parts in its own column, with no combined column.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, VersionType>> propertyExpression, string columnNamePrefix) where TEntity : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(t => t.Build).HasColumnName(columnNamePrefix + "Build");
            b.Property(t => t.Major).HasColumnName(columnNamePrefix + "Major");
            b.Property(t => t.Minor).HasColumnName(columnNamePrefix + "Minor");
            b.Property(t => t.Revision).HasColumnName(columnNamePrefix + "Revision");
            b.IsRequired();
        });

        return builder;
    }

    /// <summary>
    /// Amount and currency are kept in two adjacent columns with the same prefix, so the pair is
    /// read and written together as one required value.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, AmountType>> propertyExpression, string columnNamePrefix) where TEntity : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(t => t.Amount).HasColumnName(columnNamePrefix + "Amount");
            b.Property(t => t.Currency).HasColumnName(columnNamePrefix + "Currency");
            b.IsRequired();
        });

        return builder;
    }
}
