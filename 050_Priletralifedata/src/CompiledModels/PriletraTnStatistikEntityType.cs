/*
 * Builds the runtime EF Core metadata for PriletraTnStatistik, a row of mostly nullable integer
 * values tied to one PriletraVerträgeDatenbanken record and to a Zeitraum period. Create adds the
 * identity key ID, the required DatenbankID and fifteen optional scalar properties. It hands the
 * two Zeitraum date columns to ZeitraumComplexProperty, then sets the primary key and an index on
 * DatenbankID. CreateForeignKey1 links DatenbankID to the principal's ID and wires navigations on
 * both sides, and CreateAnnotations fixes the schema and table. Create must run before
 * CreateForeignKey1, because the latter looks up DatenbankID by name on the entity type that
 * Create built.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the type as EF Core infrastructure that application code is not meant to call
    /// directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class PriletraTnStatistikEntityType
    {
        /// <summary>
        /// Registers the entity type on model and returns it. baseEntityType is passed straight
        /// through, and the default null means PriletraTnStatistik has no base type in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what gets added: 17 scalar properties, the Zeitraum complex
            // property, the Datenbank navigation with its foreign key, the DatenbankID index and
            // the ID key. Adding a property or relation means raising the matching number.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.PriletraTnStatistik",
                typeof(PriletraTnStatistik),
                baseEntityType,
                propertyCount: 17,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is generated on insert, with 0 as the sentinel. A new entity whose ID is still 0
            // is inserted without it, SQL Server assigns the next identity value, for example 42,
            // and EF stores 42 on the entity. PropertySaveBehavior.Throw makes SaveChanges fail if
            // the ID of an already saved entity is changed. FieldDuringConstruction means EF sets
            // the backing field when materializing rows and uses the property otherwise.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that the column is an IDENTITY, which
            // is what supplies the OnAdd value above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The int? type makes Benutzer optional. With no ColumnName annotation it maps to a
            // column of the same name, and the other int? properties below follow the same
            // pattern.
            var benutzer = runtimeEntityType.AddProperty(
                "Benutzer",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Benutzer", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Benutzer>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            // None keeps SQL Server from treating this int column as an identity, so the value set
            // on the entity is stored unchanged, null included.
            benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var benutzerAktiv = runtimeEntityType.AddProperty(
                "BenutzerAktiv",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("BenutzerAktiv", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<BenutzerAktiv>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            benutzerAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DatenbankID is required and serves as the foreign key to the principal. Its sentinel
            // 0 counts as not set, so a new row left at 0 takes its value from the key of the
            // entity assigned to Datenbank when it is saved.
            var datenbankID = runtimeEntityType.AddProperty(
                "DatenbankID",
                typeof(int),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("DatenbankID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<DatenbankID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                sentinel: 0);
            datenbankID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Erfassungsdatum is an optional DateTime column, and a null value stays null in the
            // database.
            var erfassungsdatum = runtimeEntityType.AddProperty(
                "Erfassungsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Erfassungsdatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Erfassungsdatum>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            erfassungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ma = runtimeEntityType.AddProperty(
                "Ma",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Ma", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Ma>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            ma.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var maAktiv = runtimeEntityType.AddProperty(
                "MaAktiv",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("MaAktiv", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<MaAktiv>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            maAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mandanten = runtimeEntityType.AddProperty(
                "Mandanten",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Mandanten", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Mandanten>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            mandanten.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property, its backing field and its default column name all keep the ß; only the
            // local variable name differs, and it is used nowhere else.
            var mAnahmen = runtimeEntityType.AddProperty(
                "Maßnahmen",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Maßnahmen", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Maßnahmen>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            mAnahmen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mAnahmenBamf = runtimeEntityType.AddProperty(
                "MaßnahmenBamf",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("MaßnahmenBamf", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<MaßnahmenBamf>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            mAnahmenBamf.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mAnahmenEmaw = runtimeEntityType.AddProperty(
                "MaßnahmenEmaw",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("MaßnahmenEmaw", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<MaßnahmenEmaw>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            mAnahmenEmaw.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var standorte = runtimeEntityType.AddProperty(
                "Standorte",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Standorte", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Standorte>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            standorte.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tn = runtimeEntityType.AddProperty(
                "Tn",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Tn", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Tn>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            tn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnAbgebrochen = runtimeEntityType.AddProperty(
                "TnAbgebrochen",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("TnAbgebrochen", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<TnAbgebrochen>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            tnAbgebrochen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnAktiv = runtimeEntityType.AddProperty(
                "TnAktiv",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("TnAktiv", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<TnAktiv>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            tnAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnBeendet = runtimeEntityType.AddProperty(
                "TnBeendet",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("TnBeendet", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<TnBeendet>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            tnBeendet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnInaktiv = runtimeEntityType.AddProperty(
                "TnInaktiv",
                typeof(int?),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("TnInaktiv", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<TnInaktiv>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            tnInaktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Zeitraum's date columns are added by its own builder on this entity type, and this
            // call fills the single slot declared by complexPropertyCount.
            PriletraTnStatistikEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key holds only ID. SetPrimaryKey is needed as well as AddKey, because
            // AddKey alone would register it as an ordinary key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The unnamed index on DatenbankID covers lookups of the rows that belong to one
            // PriletraVerträgeDatenbanken record; it is the index counted by unnamedIndexCount.
            var index = runtimeEntityType.AddIndex(
                new[] { datenbankID });

            // At this point the returned type still has no foreign key or table annotations;
            // CreateForeignKey1 and CreateAnnotations add them.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType must be the type built by Create, and principalEntityType must have
        /// a key on its ID property. Otherwise FindProperty or FindKey returns null and the foreign
        /// key cannot be built.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many statistik rows may point to one principal (unique false), and every row must
            // point to one (required true). Cascade removes dependents along with their principal:
            // deleting the PriletraVerträgeDatenbanken row with ID 5 also deletes tracked
            // PriletraTnStatistik rows whose DatenbankID is 5. requiredDependent false lets a
            // principal exist with no statistik rows at all.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DatenbankID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // Datenbank sits on the dependent side, so assigning it on a new PriletraTnStatistik
            // lets EF fill DatenbankID from the referenced record's key.
            var datenbank = declaringEntityType.AddNavigation("Datenbank",
                runtimeForeignKey,
                onDependent: true,
                typeof(PriletraVerträgeDatenbanken),
                propertyInfo: typeof(PriletraTnStatistik).GetProperty("Datenbank", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraTnStatistik).GetField("<Datenbank>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // The inverse collection on PriletraVerträgeDatenbanken is a
            // List<PriletraTnStatistik>, and EF adds and removes entries in it as it fixes up
            // relationships in the change tracker.
            var priletraTnStatistik = principalEntityType.AddNavigation("PriletraTnStatistik",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PriletraTnStatistik>),
                propertyInfo: typeof(PriletraVerträgeDatenbanken).GetProperty("PriletraTnStatistik", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PriletraVerträgeDatenbanken).GetField("<PriletraTnStatistik>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // Returns the single foreign key that both navigations share.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Kept separate from Create so that the table mapping is attached only after the entity's
        /// properties, key and relations exist.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Maps the entity to table PriletraTnStatistik in schema SELTANIA with no function,
            // SQL query or view, so reads and writes go straight to that table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "SELTANIA");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PriletraTnStatistik");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SQL Server saves read back the generated ID
            // without using OUTPUT on the INSERT statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the Zeitraum part of PriletraTnStatistik. Create calls it, and it returns the
        /// property it has registered on the entity type.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// declaringType must be the PriletraTnStatistik entity type, since the Zeitraum
            /// property and field are looked up on that class and a missing one makes the lookup
            /// return null.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // Zeitraum is non-nullable, so every row must carry a ZeitraumType instance even
                // when both of its dates are null. propertyCount 2 matches Bis and Von below.
                var zeitraumComplexProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.PriletraTnStatistik.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraTnStatistik).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraTnStatistik).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    propertyCount: 2
                );
                var runtimeComplexType = zeitraumComplexProperty.ComplexType;
                // Bis is optional and is written through the private field bis during
                // materialization, and through the property otherwise.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction
                );
                // The flattened columns get the Zeitraum prefix, so Bis is stored as ZeitraumBis
                // and Von as ZeitraumVon in the entity's own table.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis, and since both dates are nullable a row can have Von set and
                // Bis null, or neither set.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction
                );
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Repeats the owner's mapping (schema SELTANIA, table PriletraTnStatistik), so
                // both date columns live in the same row as the entity's other properties.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "SELTANIA");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "PriletraTnStatistik");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                return zeitraumComplexProperty;
            }
        }
    }
}
