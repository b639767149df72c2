/*
 * Builds the Entity Framework Core runtime metadata for the MassnahmeplanungTn entity. Create
 * registers eight scalar properties, the Zeitraum complex property through the nested
 * ZeitraumComplexProperty class, and two non-unique indexes. The three CreateForeignKey methods
 * then wire relationships by finding properties and keys by name, so each needs Create to have run
 * on this type and the principal type to already hold an ID key. CreateAnnotations maps the type
 * to the ZALLELIO.MassnahmeplanungTn table, and the complex type repeats that mapping so its two
 * columns land in the same table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static factory holder for one entity type, marked internal to Entity Framework so
    /// application code is not expected to call it directly; every member works on
    /// RuntimeEntityType objects passed in by the caller rather than on its own state.
    /// </summary>
    [EntityFrameworkInternal]
    public class MassnahmeplanungTnEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills in its scalar and complex properties and
        /// indexes, but no keys, foreign keys or navigations. The discriminator value and optional
        /// base type place it in an inheritance hierarchy, and the ID lookups in CreateForeignKey1
        /// rely on that base supplying ID, since no ID property is added here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MassnahmeplanungTn",
                typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn),
                baseEntityType,
                discriminatorValue: "MassnahmeplanungTn",
                propertyCount: 8,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Each scalar property is bound both to the public property and to the
            // compiler-generated backing field of the auto-property; with PreferField, EF reads
            // and writes the field directly, so any logic in a property setter is bypassed when
            // materializing rows.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // ValueGenerationStrategy None means SQL Server generates no identity or sequence
            // value for this column; the same annotation follows every scalar property below.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var inhalt = runtimeEntityType.AddProperty(
                "Inhalt",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Inhalt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Inhalt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            inhalt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a row may have no Kompetenz; this is the column that
            // CreateForeignKey2 turns into an optional foreign key and that the first index
            // covers.
            var kompetenzID = runtimeEntityType.AddProperty(
                "KompetenzID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("KompetenzID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<KompetenzID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            kompetenzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool whose sentinel is false, so EF treats false as the unset CLR
            // default when deciding whether a value was supplied.
            var luvSichtbar = runtimeEntityType.AddProperty(
                "LuvSichtbar",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("LuvSichtbar", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<LuvSichtbar>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            luvSichtbar.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var methoden = runtimeEntityType.AddProperty(
                "Methoden",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Methoden", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Methoden>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            methoden.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is kept as a plain nullable int; nothing here restricts which numbers it may
            // hold.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with sentinel 0, so 0 is read as not set; CreateForeignKey3 makes
            // this the required link to Teilnahmeverlauf.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only string here that is both required and length-limited: nullable false and at
            // most 100 characters, which also shapes the column type EF creates for SQL Server.
            var thema = runtimeEntityType.AddProperty(
                "Thema",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Thema", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Thema>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 100,
                sentinel: null);
            thema.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property is added after the scalar ones and returned from the nested
            // class; its Von and Bis values become columns of this entity's own table rather than
            // a separate table.
            var zeitraum = MassnahmeplanungTnEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // Non-unique index on KompetenzID so many rows may share one Kompetenz; it matches the
            // foreign key built in CreateForeignKey2.
            var index = runtimeEntityType.AddIndex(
                new[] { kompetenzID },
                unique: false);

            // Non-unique index on TeilnahmeverlaufID, matching the foreign key in
            // CreateForeignKey3, where one Teilnahmeverlauf owns many rows.
            var index0 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's ID to the principal's ID key as a unique, required one-to-one
        /// relationship with cascade delete: removing the principal row removes the matching row
        /// here. No navigation is added, so the link exists only in the metadata.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators assume both types already expose an ID property and the
            // principal a key on it; if either lookup finds nothing, null is passed on to
            // AddForeignKey.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // No delete behavior or required flag is passed, so AddForeignKey's defaults apply and
            // KompetenzID stays an optional reference, in line with its int? type.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KompetenzID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference navigation on the dependent side, so each MassnahmeplanungTn can load its
            // single Kompetenzen row through the Kompetenz property.
            var kompetenz = declaringEntityType.AddNavigation("Kompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kompetenzen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Kompetenz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Kompetenz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Kompetenzen, typed as List of MassnahmeplanungTn and bound to
            // its backing field, which lets EF fix up both sides when either is loaded.
            var mASSNAHMEPLANUNG_TN_KOMPETENZENID = principalEntityType.AddNavigation("MassnahmeplanungTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.MassnahmeplanungTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kompetenzen).GetProperty("MassnahmeplanungTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kompetenzen).GetField("<MassnahmeplanungTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required, non-unique foreign key with cascade delete: one Teilnahmeverlauf may own
            // many rows, and deleting it deletes all of them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference from each row back to its owning Teilnahmeverlauf.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Principal-side collection, stored in the Teilnahmeverlauf property named
            // Massnahmeplanung rather than after this entity type.
            var massnahmeplanung = principalEntityType.AddNavigation("Massnahmeplanung",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.MassnahmeplanungTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Massnahmeplanung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Massnahmeplanung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping annotations on the entity type; it is separate from Create,
        /// so the caller decides when it runs relative to the key and relationship setup.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means no table-valued function supplies this type's rows.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table ZALLELIO.MassnahmeplanungTn; no view, function or raw SQL mapping is used.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MassnahmeplanungTn");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the output clause turned off, SQL Server saves for this table do not read
            // generated values back through OUTPUT, and EF uses a separate way to fetch them.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the setup for the Zeitraum complex property, kept apart so Create only needs the
        /// one call that returns the finished property.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The Zeitraum value itself is required even though both of its inner dates may be
                // null, so an entity always carries a ZeitraumType instance; the name with the
                // hash form identifies this complex type within the model.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.MassnahmeplanungTn.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 2);

                // Inner properties are added to the complex type, not to the entity type, which is
                // why they are unknown to FindProperty on the entity.
                var complexType = zeitraum.ComplexType;

                // Unlike the entity's auto-properties, Bis is bound to the explicitly declared
                // private field bis of ZeitraumType, so renaming that field would make GetField
                // return null.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                // The column name is prefixed with the owner property, giving ZeitraumBis in the
                // entity's table, so several date ranges could share one table without column
                // clashes.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
#pragma warning disable CS0618 // Type or member is obsolete
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
#pragma warning restore CS0618 // Type or member is obsolete

                // Von mirrors Bis: a nullable DateTime bound to the private field von, so a range
                // may be open at either end or both.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);
                // Maps Von to the ZeitraumVon column of the same table.
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
#pragma warning disable CS0618 // Type or member is obsolete
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
#pragma warning restore CS0618 // Type or member is obsolete

                // As on the entity type, no function, SQL query or view supplies these columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // Table and schema repeat the owner's values, because the complex type's columns
                // live in ZALLELIO.MassnahmeplanungTn.
                complexType.AddAnnotation("Relational:TableName", "MassnahmeplanungTn");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                
                // Returns the complex property so Create can keep the reference alongside the
                // scalar properties it built.
                return zeitraum;
            }
        }
    }
}
