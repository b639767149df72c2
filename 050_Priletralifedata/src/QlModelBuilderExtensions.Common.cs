/*
 * Fluent EF Core model-configuration helpers that map shared value objects onto columns of their
 * owning entity. One extension stores a read-only flag as a model annotation, and another reads it
 * back from the built model. The technical platform data, the time span and the relative time span
 * can each be mapped as a complex property or as an owned type, chosen by a boolean flag. Both
 * variants give the value's members the same explicit column names. Each builder extension returns
 * its builder so calls can be chained.
 */
using System;
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life.data;
internal static partial class QlModelBuilderExtensions
{
    /// <summary>
    /// Stores boolean true under READONLY_ANNOTATION on the entity type, and the IEntityType
    /// overload below reads it back from the finished model.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> IsReadOnly<TEntity>(this EntityTypeBuilder<TEntity> builder) where TEntity : class
    {
        builder.HasAnnotation(READONLY_ANNOTATION, true);
        return builder;
    }

    public static bool IsReadOnly(this IEntityType entity)
    {
        var ObjAnnotation = entity.FindAnnotation(READONLY_ANNOTATION);
        var Obj = ObjAnnotation?.Value;
        // Only a stored boolean true counts, so an entity without the annotation, or with a
        // non-bool value under that key, yields false.
        return Obj is bool && (bool)Obj;
    }

    //------------------------------------------------------------------------------
    // Technische Plattformdaten

    internal static EntityTypeBuilder<TEntity> ConfigureTechDatenProperty<TEntity>(this EntityTypeBuilder<TEntity> builder, bool UseCompatibility = false, bool AsOwnedType = false)
    where TEntity : class, ISupportTechDaten
    {
        // AsOwnedType selects OwnsOne over ComplexProperty for TechDaten, and both helpers assign
        // identical TechDaten-prefixed column names, so the column names do not depend on this
        // flag.
        if (AsOwnedType)
        {
            builder.OwnedValueType<TEntity>(p=>p.TechDaten, UseCompatibility);
        }
        else
        {
            builder.ComplexPropertyValueType<TEntity>(p => p.TechDaten, UseCompatibility);
        }
        return builder;
    }

    //------------------------------------------------------------------------------
    // ▝▀■████████████████ Basis-Typen               ████████████████■▀▘
    //------------------------------------------------------------------------------
    
    #region Technische Plattformdaten

    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, TechDatenType>> propertyExpression, bool UseCompatibility = false)
        where TEntity : class
    {
        builder.ComplexProperty<TechDatenType>(propertyExpression, b =>
        {
            // With UseCompatibility the four core columns are required but get no database
            // defaults, so every insert must supply them. Otherwise the database fills Archiviert
            // and Geloescht with false, ErstelltDatum via GETDATE() and ErstelltUser with "SYS"
            // when EF sends no value.
            if (UseCompatibility)
            {
                b.Property(t => t.Archiviert).HasColumnName("TechDatenArchiviert").IsRequired();
                b.Property(t => t.ErstelltDatum).HasColumnName("TechDatenErstelltDatum").IsRequired();
                b.Property(t => t.ErstelltUser).HasColumnName("TechDatenErstelltUser").IsRequired();
                b.Property(t => t.Geloescht).HasColumnName("TechDatenGeloescht").IsRequired();
            }
            else
            {
                b.Property(t => t.Archiviert).HasColumnName("TechDatenArchiviert").HasDefaultValue(false).IsRequired();
                b.Property(t => t.ErstelltDatum).HasColumnName("TechDatenErstelltDatum").HasDefaultValueSql("GETDATE()").IsRequired();
                b.Property(t => t.ErstelltUser).HasColumnName("TechDatenErstelltUser").HasDefaultValue("SYS").IsRequired();
                b.Property(t => t.Geloescht).HasColumnName("TechDatenGeloescht").HasDefaultValue(false).IsRequired();
            }
            // The archive, change, deletion and V5 members are not marked required, so their
            // nullability follows the CLR property types by convention.
            b.Property(t => t.ArchiviertDatum).HasColumnName("TechDatenArchiviertDatum");
            b.Property(t => t.ArchiviertUser).HasColumnName("TechDatenArchiviertUser");
            b.Property(t => t.GeaendertDatum).HasColumnName("TechDatenGeaendertDatum");
            b.Property(t => t.GeaendertUser).HasColumnName("TechDatenGeaendertUser");
            b.Property(t => t.GeloeschtDatum).HasColumnName("TechDatenGeloeschtDatum");
            b.Property(t => t.GeloeschtUser).HasColumnName("TechDatenGeloeschtUser");
            b.Property(t => t.V5DbName).HasColumnName("TechDatenV5DbName");
            b.Property(t => t.V5ID).HasColumnName("TechDatenV5ID");
            // Marks the TechDaten complex property itself as required, so the value is treated as
            // non-nullable on the entity.
            b.IsRequired();
        });
        return builder;
    }

    internal static EntityTypeBuilder<TEntity> OwnedValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, TechDatenType>> propertyExpression, bool UseCompatibility = false) where TEntity : class
    {
        // Mirrors the complex variant column for column, but as an owned type; the explicit
        // HasColumnName calls replace EF's default owned naming of navigation name, underscore and
        // property name.
        builder.OwnsOne(propertyExpression, b =>
        {
            if (UseCompatibility)
            {
                b.Property(t => t.Archiviert).HasColumnName("TechDatenArchiviert").IsRequired();
                b.Property(t => t.ErstelltDatum).HasColumnName("TechDatenErstelltDatum").IsRequired();
                b.Property(t => t.ErstelltUser).HasColumnName("TechDatenErstelltUser").IsRequired();
                b.Property(t => t.Geloescht).HasColumnName("TechDatenGeloescht").IsRequired();
            }
            else
            {
                b.Property(t => t.Archiviert).HasColumnName("TechDatenArchiviert").HasDefaultValue(false).IsRequired();
                b.Property(t => t.ErstelltDatum).HasColumnName("TechDatenErstelltDatum").HasDefaultValueSql("GETDATE()").IsRequired();
                b.Property(t => t.ErstelltUser).HasColumnName("TechDatenErstelltUser").HasDefaultValue("SYS").IsRequired();
                b.Property(t => t.Geloescht).HasColumnName("TechDatenGeloescht").HasDefaultValue(false).IsRequired();
            }
            b.Property(t => t.ArchiviertDatum).HasColumnName("TechDatenArchiviertDatum");
            b.Property(t => t.ArchiviertUser).HasColumnName("TechDatenArchiviertUser");
            b.Property(t => t.GeaendertDatum).HasColumnName("TechDatenGeaendertDatum");
            b.Property(t => t.GeaendertUser).HasColumnName("TechDatenGeaendertUser");
            b.Property(t => t.GeloeschtDatum).HasColumnName("TechDatenGeloeschtDatum");
            b.Property(t => t.GeloeschtUser).HasColumnName("TechDatenGeloeschtUser");
            b.Property(t => t.V5DbName).HasColumnName("TechDatenV5DbName");
            b.Property(t => t.V5ID).HasColumnName("TechDatenV5ID");
        });
        // Owned navigations are optional by default; requiring it makes EF expect a TechDaten
        // instance on every entity rather than allowing null.
        builder.Navigation(propertyExpression).IsRequired();
        return builder;
    }

    #endregion
    #region ZeitraumType

    /// <summary>
    /// Example: prefix "Gueltig" maps Von to column GueltigVon and Bis to GueltigBis. Both columns
    /// allow NULL, so an open-ended span can be stored, while the ZeitraumType wrapper itself is
    /// required in both variants.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, ZeitraumType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false)
        where TEntity : class
    {
        if (AsOwnedType)
        {
            builder.OwnsOne(propertyExpression, b =>
            {
                b.Property(x => x.Von).HasColumnName($"{columnNamePrefix}Von").IsRequired(false);
                b.Property(x => x.Bis).HasColumnName($"{columnNamePrefix}Bis").IsRequired(false);
            });
            // Requiring the owned navigation keeps a ZeitraumType instance present even when both
            // Von and Bis are null in the row.
            builder.Navigation(propertyExpression).IsRequired();
        }
        else
        {
            builder.ComplexProperty(propertyExpression, b =>
            {
                b.Property(x => x.Von).HasColumnName($"{columnNamePrefix}Von").IsRequired(false);
                b.Property(x => x.Bis).HasColumnName($"{columnNamePrefix}Bis").IsRequired(false);
                b.IsRequired();
            });
        }
        return builder;
    }

    /// <summary>
    /// Same mapping as the prefix overload, but the caller passes complete column names for Von and
    /// Bis, so names that do not follow the prefix pattern can be used.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, ZeitraumType>> propertyExpression, string columnNameVon, string columnNameBis, bool AsOwnedType = false)
        where TEntity : class
    {
        if (AsOwnedType)
        {
            builder.OwnsOne(propertyExpression, b =>
            {
                b.Property(x => x.Von).HasColumnName(columnNameVon ?? "").IsRequired(false);
                b.Property(x => x.Bis).HasColumnName(columnNameBis ?? "").IsRequired(false);
            });
            builder.Navigation(propertyExpression).IsRequired();

        }
        else
        {
            builder.ComplexProperty(propertyExpression, b =>
            {
                b.Property(x => x.Von).HasColumnName(columnNameVon ?? "").IsRequired(false);
                b.Property(x => x.Bis).HasColumnName(columnNameBis ?? "").IsRequired(false);
                b.IsRequired();
            });
        }
        return builder;
    }

    /// <summary>
    /// Counterpart for a ZeitraumType nested inside another complex type; only the complex mapping
    /// is offered, producing the same prefix-plus-Von and prefix-plus-Bis columns.
    /// </summary>
    internal static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> builder,Expression<Func<TComplex, ZeitraumType>> propertyExpression, string columnNamePrefix)
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(x => x.Von).HasColumnName($"{columnNamePrefix}Von").IsRequired(false);
            b.Property(x => x.Bis).HasColumnName($"{columnNamePrefix}Bis").IsRequired(false);
            b.IsRequired();
        });
        return builder;
    }

    #endregion
    #region RelativerZeitraumType

    /// <summary>
    /// Maps Wert and Einheit to prefix-plus-Wert and prefix-plus-Einheit, so prefix "Frist" gives
    /// FristWert and FristEinheit. Both columns are nullable, and the owned-or-complex choice and
    /// required wrapper work as for ZeitraumType.
    /// </summary>
    internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, RelativerZeitraumType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false)
        where TEntity : class
    {
        if (AsOwnedType)
        {
            builder.OwnsOne(propertyExpression, b =>
            {
                b.Property(x => x.Wert).HasColumnName($"{columnNamePrefix}Wert").IsRequired(false);
                b.Property(x => x.Einheit).HasColumnName($"{columnNamePrefix}Einheit").IsRequired(false);
            });
            builder.Navigation(propertyExpression).IsRequired();
        }
        else
        {
            builder.ComplexProperty(propertyExpression, b =>
            {
                b.Property(x => x.Wert).HasColumnName($"{columnNamePrefix}Wert").IsRequired(false);
                b.Property(x => x.Einheit).HasColumnName($"{columnNamePrefix}Einheit").IsRequired(false);
                b.IsRequired();
            });
        }
        return builder;
    }

    /// <summary>
    /// Counterpart for a RelativerZeitraumType nested inside another complex type, using the same
    /// prefix naming and nullability as the entity-level overload.
    /// </summary>
    internal static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> builder, Expression<Func<TComplex, RelativerZeitraumType>> propertyExpression, string columnNamePrefix)
        where TComplex : class
    {
        builder.ComplexProperty(propertyExpression, b =>
        {
            b.Property(x => x.Wert).HasColumnName($"{columnNamePrefix}Wert").IsRequired(false);
            b.Property(x => x.Einheit).HasColumnName($"{columnNamePrefix}Einheit").IsRequired(false);
            b.IsRequired();
        });
        return builder;
    }

    #endregion
}
