/*
 * Builds the Entity Framework Core runtime metadata for the AsaAbrechnungenTn entity, which maps
 * to table EMAW.AsaAbrechnungenTn on SQL Server, as a prebuilt RuntimeModel rather than through
 * OnModelCreating. Create registers the entity's 19 scalar properties, the TechDaten complex
 * property with its 12 columns, the primary key on Id and four indexes. CreateForeignKey1 to
 * CreateForeignKey4 then link AbrechnungId, AntwortEreignisId, AufforderungEreignisId and TnvId to
 * AsaAbrechnungen, Ereignisse (twice) and Teilnahmeverlauf, and each adds a navigation on both
 * ends. CreateAnnotations sets the table, the schema and a save option. The foreign-key methods
 * find properties and keys by name, so they work only after Create has run for both the dependent
 * and the principal type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Only static methods are declared here. The model setup code calls them in this order: Create
    /// for every entity type, then the CreateForeignKey methods, then CreateAnnotations.
    /// </summary>
    [EntityFrameworkInternal]
    public class AsaAbrechnungenTnEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills in its scalar properties, its complex
        /// property, its key and its indexes. Relationships are left to the CreateForeignKey
        /// methods. The returned RuntimeEntityType is the instance those methods receive as
        /// declaringEntityType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match the members added in this file. propertyCount 19 covers the scalar
            // properties from Id to Vorname. complexPropertyCount 1 covers TechDaten.
            // navigationCount 4 covers Abrechnung, AntwortEreignis, AufforderungEreignis and
            // Teilnahme. foreignKeyCount 4 and unnamedIndexCount 4 match CreateForeignKey1 to 4
            // and the four AddIndex calls. keyCount 1 is the key on Id. Keep these counts equal to
            // the members whenever one is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AsaAbrechnungenTn",
                typeof(AsaAbrechnungenTn),
                baseEntityType,
                propertyCount: 19,
                complexPropertyCount: 1,
                navigationCount: 4,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                keyCount: 1);

            // Every property here is resolved by reflection with DeclaredOnly, so the property and
            // its auto-property backing field must be declared on AsaAbrechnungenTn itself and not
            // inherited. The names must match exactly, or GetProperty and GetField return null.
            // ValueGenerated.OnAdd makes EF Core create the Guid on insert when Id still holds the
            // sentinel. afterSaveBehavior Throw makes SaveChanges fail if Id is changed after the
            // row has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Strategy None means no IDENTITY or sequence is used for this column. Together with
            // OnAdd, this leaves the Guid to be produced by EF Core's client-side value generation
            // and not by the database.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AbrechnungId is a non-nullable Guid. The required cascading relationship in
            // CreateForeignKey1 is built on it, so every row must point to an existing
            // AsaAbrechnungen row.
            var abrechnungId = runtimeEntityType.AddProperty(
                "AbrechnungId",
                typeof(Guid),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("AbrechnungId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<AbrechnungId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            abrechnungId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable Guid used as the optional foreign key in CreateForeignKey2. Null means that
            // no related Ereignisse row is set.
            var antwortEreignisId = runtimeEntityType.AddProperty(
                "AntwortEreignisId",
                typeof(Guid?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("AntwortEreignisId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<AntwortEreignisId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            antwortEreignisId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable Guid used as the optional foreign key in CreateForeignKey3. It points to
            // the same principal type as AntwortEreignisId, but through a separate relationship
            // and a separate index.
            var aufforderungEreignisId = runtimeEntityType.AddProperty(
                "AufforderungEreignisId",
                typeof(Guid?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("AufforderungEreignisId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<AufforderungEreignisId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            aufforderungEreignisId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No maxLength is set, so the model puts no length limit on this string column.
            var bemerkung = runtimeEntityType.AddProperty(
                "Bemerkung",
                typeof(string),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Bemerkung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Bemerkung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable Guid with no relationship or index defined in this type, so EF Core treats
            // it as a plain column.
            var cosachId = runtimeEntityType.AddProperty(
                "CosachId",
                typeof(Guid?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("CosachId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<CosachId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            cosachId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain nullable string with no maxLength, mapped like Bemerkung.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime with no column type annotation, so the provider's default
            // date-time column type applies.
            var geburtsdatum = runtimeEntityType.AddProperty(
                "Geburtsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Geburtsdatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Geburtsdatum>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            geburtsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 10 limits the column, so an 11-character customer number does not fit the
            // mapped column.
            var kundennummer = runtimeEntityType.AddProperty(
                "Kundennummer",
                typeof(string),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Kundennummer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Kundennummer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            kundennummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no value generation. Whatever value the entity holds is written
            // as-is.
            var lfdNr = runtimeEntityType.AddProperty(
                "LfdNr",
                typeof(int?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<LfdNr>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 64, the same limit as Vorname.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The decimal properties SbB through SuF are all nullable decimals with the same
            // column type annotation.
            var sbB = runtimeEntityType.AddProperty(
                "SbB",
                typeof(decimal?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("SbB", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<SbB>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // decimal(18,2) keeps two fractional digits and at most 16 integer digits, so the
            // largest value is 9999999999999999.99. A value such as 12.345 does not fit that scale
            // and is stored with two decimals.
            sbB.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            sbB.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sbbAb = runtimeEntityType.AddProperty(
                "SbbAb",
                typeof(decimal?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("SbbAb", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<SbbAb>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sbbAb.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            sbbAb.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sbbAbAg = runtimeEntityType.AddProperty(
                "SbbAbAg",
                typeof(decimal?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("SbbAbAg", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<SbbAbAg>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sbbAbAg.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            sbbAbAg.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property and field names contain a non-ASCII character. The reflection lookups
            // only succeed if the entity class spells them with the same character.
            var sbbSozPäd = runtimeEntityType.AddProperty(
                "SbbSozPäd",
                typeof(decimal?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("SbbSozPäd", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<SbbSozPäd>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sbbSozPäd.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            sbbSozPäd.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sbbSozPädAg = runtimeEntityType.AddProperty(
                "SbbSozPädAg",
                typeof(decimal?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("SbbSozPädAg", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<SbbSozPädAg>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sbbSozPädAg.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            sbbSozPädAg.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var suF = runtimeEntityType.AddProperty(
                "SuF",
                typeof(decimal?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("SuF", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<SuF>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            suF.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            suF.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int used as the optional foreign key in CreateForeignKey4 to
            // Teilnahmeverlauf.
            var tnvId = runtimeEntityType.AddProperty(
                "TnvId",
                typeof(int?),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("TnvId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<TnvId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            tnvId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 64, the same as Name.
            var vorname = runtimeEntityType.AddProperty(
                "Vorname",
                typeof(string),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Vorname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Vorname>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property with its 12 columns to this entity type. Its
            // values are stored in the same table row as the scalar properties above.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of Id alone. CreateForeignKey1 looks up the matching
            // single-property key on its principal in the same way, by calling FindKey with an Id
            // property.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the four foreign-key columns gets its own non-unique, single-column index.
            // Many rows may therefore share the same AbrechnungId, event id or TnvId.
            var index = runtimeEntityType.AddIndex(
                new[] { abrechnungId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { antwortEreignisId });

            var index1 = runtimeEntityType.AddIndex(
                new[] { aufforderungEreignisId });

            var index2 = runtimeEntityType.AddIndex(
                new[] { tnvId });

            // At this point the type has no foreign keys or navigations yet. Callers must still
            // run the CreateForeignKey methods and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Defines the relationship between AsaAbrechnungenTn.AbrechnungId and AsaAbrechnungen.Id.
        /// principalEntityType must be the AsaAbrechnungen runtime type, already created with a key
        /// on Id.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required true and Cascade mean that a row cannot exist without its AsaAbrechnungen
            // parent. Deleting the parent also deletes all of its rows here. FindKey returns null
            // if the principal has no key on exactly Id, and the null-forgiving operator does not
            // guard against that.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AbrechnungId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side (onDependent true), so
            // AsaAbrechnungenTn.Abrechnung exposes the parent entity.
            var abrechnung = declaringEntityType.AddNavigation("Abrechnung",
                runtimeForeignKey,
                onDependent: true,
                typeof(AsaAbrechnungen),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Abrechnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Abrechnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on AsaAbrechnungen. The Tn property must be a List of
            // AsaAbrechnungenTn, declared on AsaAbrechnungen with an auto-property backing field.
            var tn = principalEntityType.AddNavigation("Tn",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AsaAbrechnungenTn>),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("Tn", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<Tn>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AntwortEreignisId to the key on Ereignisse.EreignisID. No required flag or delete
        /// behavior is passed, so the relationship is optional and the AddForeignKey defaults
        /// apply.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal lookup uses the name EreignisID with its exact casing. Ereignisse must
            // have a key on that single property.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AntwortEreignisId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("EreignisID")! })!,
                principalEntityType);

            // Reference navigation AntwortEreignis on AsaAbrechnungenTn, of type Ereignisse.
            var antwortEreignis = declaringEntityType.AddNavigation("AntwortEreignis",
                runtimeForeignKey,
                onDependent: true,
                typeof(Ereignisse),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("AntwortEreignis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<AntwortEreignis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Ereignisse has two separate inverse collections, AsaAbrechnungenTnAntwort here and
            // AsaAbrechnungenTnAufforderung in CreateForeignKey3. Each navigation pair is bound to
            // its own foreign key, so EF Core can tell the two relationships to the same principal
            // apart.
            var asaAbrechnungenTnAntwort = principalEntityType.AddNavigation("AsaAbrechnungenTnAntwort",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AsaAbrechnungenTn>),
                propertyInfo: typeof(Ereignisse).GetProperty("AsaAbrechnungenTnAntwort", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<AsaAbrechnungenTnAntwort>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey2, but for AufforderungEreignisId. It is also optional and
        /// also targets the key on Ereignisse.EreignisID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AufforderungEreignisId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("EreignisID")! })!,
                principalEntityType);

            // Reference navigation AufforderungEreignis on AsaAbrechnungenTn.
            var aufforderungEreignis = declaringEntityType.AddNavigation("AufforderungEreignis",
                runtimeForeignKey,
                onDependent: true,
                typeof(Ereignisse),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("AufforderungEreignis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<AufforderungEreignis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Ereignisse for this relationship, kept apart from
            // AsaAbrechnungenTnAntwort.
            var asaAbrechnungenTnAufforderung = principalEntityType.AddNavigation("AsaAbrechnungenTnAufforderung",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AsaAbrechnungenTn>),
                propertyInfo: typeof(Ereignisse).GetProperty("AsaAbrechnungenTnAufforderung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<AsaAbrechnungenTnAufforderung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the int TnvId to Teilnahmeverlauf. The principal key property must be an int named
        /// ID in upper case, so its type matches TnvId.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional relationship. No required flag or delete behavior is passed, the same as
            // CreateForeignKey2 and 3.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TnvId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // The navigation name Teilnahme differs from the column name TnvId. Only the foreign
            // key object passed in links them.
            var teilnahme = declaringEntityType.AddNavigation("Teilnahme",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnahmeverlauf),
                propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("Teilnahme", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungenTn).GetField("<Teilnahme>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection AsaAbrechnungenTn on Teilnahmeverlauf. It has the same name as
            // the entity type, but it is a property of Teilnahmeverlauf.
            var asaAbrechnungenTn = principalEntityType.AddNavigation("AsaAbrechnungenTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AsaAbrechnungenTn>),
                propertyInfo: typeof(Teilnahmeverlauf).GetProperty("AsaAbrechnungenTn", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Teilnahmeverlauf).GetField("<AsaAbrechnungenTn>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the entity. A null FunctionName, SqlQuery, ViewName and
        /// ViewSchema means the entity is mapped only to the table and not to a function, query or
        /// view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name form EMAW.AsaAbrechnungenTn. The TechDaten complex type
            // repeats both values, so a rename has to be made in both places.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AsaAbrechnungenTn");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF Core does not use an OUTPUT clause in the SQL it sends for this table
            // when saving, and reads back generated values another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the mapping for the TechDaten complex property. The only caller in this file is
        /// Create.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of declaringType and defines its 12 properties.
            /// Every column gets a TechDaten prefix and is stored in the owner's row.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type name joins the owner type, the property name and the CLR type
                // with a hash sign, which keeps it unique to this owning property. propertyCount
                // 12 matches the properties added below, from Archiviert to V5ID.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.AsaAbrechnungenTn.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(AsaAbrechnungenTn).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AsaAbrechnungenTn).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Properties are added to the ComplexType behind the property, not to the entity
                // type. This keeps them out of the entity's count of 19 properties.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's properties, the TechDatenType properties are backed by
                // explicitly named underscore fields. A renamed field makes GetField return null.
                // With a sentinel of false, a false value is treated as not set.
                var archiviert = runtimeComplexType.AddProperty(
                        "Archiviert",
                        typeof(bool),
                        propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        sentinel: false);
                // The explicit column name prefixes the property name with TechDaten. The same
                // pattern is used for every column of the complex type.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date column. Null is a normal value here and needs no sentinel.
                var archiviertDatum = runtimeComplexType.AddProperty(
                        "ArchiviertDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4, shared with ErstelltUser, GeaendertUser and GeloeschtUser, so a
                // user value longer than four characters does not fit the column.
                var archiviertUser = runtimeComplexType.AddProperty(
                        "ArchiviertUser",
                        typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable DateTime whose sentinel is DateTime.MinValue (year 1). The column
                // is required, so the entity must carry a real date when it is saved.
                var erstelltDatum = runtimeComplexType.AddProperty(
                        "ErstelltDatum",
                        typeof(DateTime),
                        propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No nullable argument is passed, so this is the only required string in
                // TechDaten. It still has the four-character limit.
                var erstelltUser = runtimeComplexType.AddProperty(
                        "ErstelltUser",
                        typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date with no value generation. EF Core does not set it on save, so the
                // value the entity holds is what gets stored.
                var geaendertDatum = runtimeComplexType.AddProperty(
                        "GeaendertDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                        "GeaendertUser",
                        typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with a sentinel of false, like Archiviert. It has its own
                // Datum and User columns next to it.
                var geloescht = runtimeComplexType.AddProperty(
                        "Geloescht",
                        typeof(bool),
                        propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                        "GeloeschtDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                        "GeloeschtUser",
                        typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 50 string, the longest limit in this complex type.
                var v5DbName = runtimeComplexType.AddProperty(
                        "V5DbName",
                        typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int with no value generation and no relationship defined here.
                var v5ID = runtimeComplexType.AddProperty(
                        "V5ID",
                        typeof(int?),
                        propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the owner's mapping: the same table and schema, with no
                // function, query or view. The complex type's columns therefore resolve to
                // EMAW.AsaAbrechnungenTn.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AsaAbrechnungenTn");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value. The complex property is already attached to
                // declaringType by AddComplexProperty.
                return runtimeComplexProperty;
            }
        }
    }
}
