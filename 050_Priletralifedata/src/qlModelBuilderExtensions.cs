/*
 * Maps several value types onto columns of the owning entity's table when an Entity Framework Core
 * model is built, giving each column the name of the value-type property behind a caller-chosen
 * prefix. The compiler picks an overload by the static type that the property lambda returns. Most
 * overloads can map the value either as an owned entity type through OwnsOne or as a complex
 * property through ComplexProperty, and both branches give the same column names and maximum
 * lengths. Each overload returns the builder it was given, so calls can be chained inside the
 * entity configuration.
 */
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Priletra.life.data {
    internal static partial class QlModelBuilderExtensions {
        /// <summary>
        /// Maps a TätigkeitType property. With the prefix "Haupt", the columns become
        /// "HauptBezeichnung" (up to 255 characters) and "HauptSchlüssel" (up to 9 characters).
        /// </summary>
        internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this  EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, TätigkeitType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false) where TEntity: class {
            if (AsOwnedType) {
                // The owned branch creates an owned entity type, which has its own identity.
                // HasColumnName keeps its columns under the same prefixed names as in the complex
                // branch, so a change to a name or length in one branch must be made in the other
                // for the two modes to give the same schema.
                builder.OwnsOne(propertyExpression, b => {
                    b.Property(t => t.Bezeichnung).HasColumnName(columnNamePrefix + "Bezeichnung").HasMaxLength(255);
                    b.Property(t => t.Schlüssel).HasColumnName(columnNamePrefix + "Schlüssel").HasMaxLength(9);
                });
                // Without this call the owned navigation would be optional, and the owned columns
                // would be created as nullable. Marking it required means the owner must always
                // carry a value.
                builder.Navigation(propertyExpression).IsRequired();
            } else {
                // A complex property has no key of its own and is always read and written as part
                // of the owning row.
                builder.ComplexProperty(propertyExpression, b => {
                    b.Property(t => t.Bezeichnung).HasColumnName(columnNamePrefix + "Bezeichnung").HasMaxLength(255);
                    b.Property(t => t.Schlüssel).HasColumnName(columnNamePrefix + "Schlüssel").HasMaxLength(9);
                    // This marks the complex property itself as non-null, so the entity must
                    // always carry an instance of the value type.
                    b.IsRequired();
                });
            }
            // Returning the builder allows further fluent calls on the same entity configuration.
            return builder;
        }

        /// <summary>
        /// Maps an Ereignis property to three prefixed columns. No lengths are set here, so the
        /// provider's default column types apply to Datum, Erledigt and ID.
        /// </summary>
        internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this  EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, Ereignis>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false) where TEntity : class {
            if (AsOwnedType) {
                builder.OwnsOne(propertyExpression, b => {
                    b.Property(t => t.Datum).HasColumnName(columnNamePrefix + "Datum");
                    b.Property(t => t.Erledigt).HasColumnName(columnNamePrefix + "Erledigt");
                    b.Property(t => t.ID).HasColumnName(columnNamePrefix + "ID");
                });
                builder.Navigation(propertyExpression).IsRequired();
            } else {
                builder.ComplexProperty(propertyExpression, b => {
                    b.Property(t => t.Datum).HasColumnName(columnNamePrefix + "Datum");
                    b.Property(t => t.Erledigt).HasColumnName(columnNamePrefix + "Erledigt");
                    b.Property(t => t.ID).HasColumnName(columnNamePrefix + "ID");
                    b.IsRequired();
                });
            }
            return builder;
        }

        /// <summary>
        /// Maps a HandlungsbedarfType property to five prefixed columns. None has a maximum length,
        /// so any string among them gets the provider's default length.
        /// </summary>
        internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this  EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, HandlungsbedarfType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false) where TEntity : class {
            if (AsOwnedType) {
                builder.OwnsOne(propertyExpression, b => {
                    b.Property(t => t.Bezeichnung).HasColumnName(columnNamePrefix + "Bezeichnung");
                    b.Property(t => t.Datum).HasColumnName(columnNamePrefix + "Datum");
                    b.Property(t => t.Status).HasColumnName(columnNamePrefix + "Status");
                    b.Property(t => t.ZustaendigkeitArt).HasColumnName(columnNamePrefix + "ZustaendigkeitArt");
                    b.Property(t => t.ZustaendigkeitUser).HasColumnName(columnNamePrefix + "ZustaendigkeitUser");
                });
                builder.Navigation(propertyExpression).IsRequired();
            } else {
                builder.ComplexProperty(propertyExpression, b => {
                    b.Property(t => t.Bezeichnung).HasColumnName(columnNamePrefix + "Bezeichnung");
                    b.Property(t => t.Datum).HasColumnName(columnNamePrefix + "Datum");
                    b.Property(t => t.Status).HasColumnName(columnNamePrefix + "Status");
                    b.Property(t => t.ZustaendigkeitArt).HasColumnName(columnNamePrefix + "ZustaendigkeitArt");
                    b.Property(t => t.ZustaendigkeitUser).HasColumnName(columnNamePrefix + "ZustaendigkeitUser");
                    b.IsRequired();
                });
            }
            return builder;
        }

        /// <summary>
        /// Maps an AdressenType property to six prefixed string columns, each with its own length
        /// limit, in both branches.
        /// </summary>
        internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this  EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, AdressenType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false) where TEntity : class {
            if (AsOwnedType) {
                builder.OwnsOne(propertyExpression, b => {
                    b.Property(t => t.HausNr).HasColumnName(columnNamePrefix + "HausNr").HasMaxLength(16);
                    b.Property(t => t.Ort).HasColumnName(columnNamePrefix + "Ort").HasMaxLength(100);
                    b.Property(t => t.Plz).HasColumnName(columnNamePrefix + "Plz").HasMaxLength(15);
                    b.Property(t => t.Postfach).HasColumnName(columnNamePrefix + "Postfach").HasMaxLength(20);
                    // The property name contains "ß", but the column is named with "ss". With the
                    // prefix "Post", the column becomes "PostStrasse", which holds up to 200
                    // characters.
                    b.Property(t => t.Straße).HasColumnName(columnNamePrefix + "Strasse").HasMaxLength(200);
                    b.Property(t => t.Zustellzusatz).HasColumnName(columnNamePrefix + "Zustellzusatz").HasMaxLength(200);
                });
                builder.Navigation(propertyExpression).IsRequired();
            } else {
                builder.ComplexProperty(propertyExpression, b => {
                    b.Property(t => t.HausNr).HasColumnName(columnNamePrefix + "HausNr").HasMaxLength(16);
                    b.Property(t => t.Ort).HasColumnName(columnNamePrefix + "Ort").HasMaxLength(100);
                    b.Property(t => t.Plz).HasColumnName(columnNamePrefix + "Plz").HasMaxLength(15);
                    b.Property(t => t.Postfach).HasColumnName(columnNamePrefix + "Postfach").HasMaxLength(20);
                    b.Property(t => t.Straße).HasColumnName(columnNamePrefix + "Strasse").HasMaxLength(200);
                    b.Property(t => t.Zustellzusatz).HasColumnName(columnNamePrefix + "Zustellzusatz").HasMaxLength(200);
                    b.IsRequired();
                });
            }
            return builder;
        }

        /// <summary>
        /// Maps an UnterrichtszeitType property. Unlike the other overloads, this one has no
        /// AsOwnedType flag and always maps the value as a required complex property.
        /// </summary>
        internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this  EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, UnterrichtszeitType>> propertyExpression, string columnNamePrefix) where TEntity : class {
            builder.ComplexProperty(propertyExpression, b => {
                b.Property(t => t.IstBerechnet).HasColumnName(columnNamePrefix + "IstBerechnet");
                b.Property(t => t.UE).HasColumnName(columnNamePrefix + "UE");
                b.Property(t => t.UeBasis).HasColumnName(columnNamePrefix + "UeBasis");
                // b is a complex property builder, so this call resolves to an overload for that
                // builder type and not to the entity-builder overloads here. The nested Zeitraum
                // columns take the outer prefix plus "Zeit", so the prefix "Kurs" hands on
                // "KursZeit".
                b.ComplexPropertyValueType(t => t.Zeitraum, columnNamePrefix + "Zeit");
                b.IsRequired();
            });
            return builder;
        }

        /// <summary>
        /// Maps a KommunikationType property to nine prefixed columns. E-mail and homepage columns
        /// allow up to 500 characters, and phone, mobile and fax columns allow up to 255.
        /// </summary>
        internal static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this  EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, KommunikationType>> propertyExpression, string columnNamePrefix, bool AsOwnedType = false) where TEntity : class {
            if (AsOwnedType) {
                builder.OwnsOne(propertyExpression, b => {
                    // Bemerkungen has no maximum length in either branch, so the provider's
                    // default length for strings applies.
                    b.Property(t => t.Bemerkungen).HasColumnName(columnNamePrefix + "Bemerkungen");
                    b.Property(t => t.EMail1).HasColumnName(columnNamePrefix + "EMail1").HasMaxLength(500);
                    b.Property(t => t.EMail2).HasColumnName(columnNamePrefix + "EMail2").HasMaxLength(500);
                    b.Property(t => t.Homepage).HasColumnName(columnNamePrefix + "Homepage").HasMaxLength(500);
                    b.Property(t => t.Mobil1).HasColumnName(columnNamePrefix + "Mobil1").HasMaxLength(255);
                    b.Property(t => t.Mobil2).HasColumnName(columnNamePrefix + "Mobil2").HasMaxLength(255);
                    b.Property(t => t.Telefax).HasColumnName(columnNamePrefix + "Telefax").HasMaxLength(255);
                    b.Property(t => t.Telefon1).HasColumnName(columnNamePrefix + "Telefon1").HasMaxLength(255);
                    b.Property(t => t.Telefon2).HasColumnName(columnNamePrefix + "Telefon2").HasMaxLength(255);
                });
                builder.Navigation(propertyExpression).IsRequired();
            } else {
                builder.ComplexProperty(propertyExpression, b => {
                    b.Property(t => t.Bemerkungen).HasColumnName(columnNamePrefix + "Bemerkungen");
                    b.Property(t => t.EMail1).HasColumnName(columnNamePrefix + "EMail1").HasMaxLength(500);
                    b.Property(t => t.EMail2).HasColumnName(columnNamePrefix + "EMail2").HasMaxLength(500);
                    b.Property(t => t.Homepage).HasColumnName(columnNamePrefix + "Homepage").HasMaxLength(500);
                    b.Property(t => t.Mobil1).HasColumnName(columnNamePrefix + "Mobil1").HasMaxLength(255);
                    b.Property(t => t.Mobil2).HasColumnName(columnNamePrefix + "Mobil2").HasMaxLength(255);
                    b.Property(t => t.Telefax).HasColumnName(columnNamePrefix + "Telefax").HasMaxLength(255);
                    b.Property(t => t.Telefon1).HasColumnName(columnNamePrefix + "Telefon1").HasMaxLength(255);
                    b.Property(t => t.Telefon2).HasColumnName(columnNamePrefix + "Telefon2").HasMaxLength(255);
                    b.IsRequired();
                });
            }
            return builder;
        }
    }
}
