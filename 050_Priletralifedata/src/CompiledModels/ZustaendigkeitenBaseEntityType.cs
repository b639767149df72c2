/*
 * Builds the EF Core runtime metadata for the entity class ZustaendigkeitenBase on the
 * RuntimeModel passed in. That metadata covers its eleven scalar properties, an identity primary
 * key, six single-column indexes, six foreign keys with their paired navigations, and the
 * table-level relational annotations. Create must run before the CreateForeignKey methods, because
 * those look up the properties it adds by name through FindProperty. Each CreateForeignKey method
 * also needs the principal type's ID key to exist already. CreateAnnotations maps the type
 * table-per-type, with the root table ZustaendigkeitenBase in schema QBASE, while the ID property
 * carries overrides for five derived tables in other tables and schemas. The class holds no state
 * of its own: every step writes into the shared model or into the entity types handed to it.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods, and each one acts solely on the RuntimeModel or RuntimeEntityType
    /// arguments it receives, so all results end up in that shared model and nothing is cached
    /// here.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZustaendigkeitenBaseEntityType
    {
        /// <summary>
        /// Registers the type under its full CLR name and returns the new RuntimeEntityType, which
        /// callers then pass back as declaringEntityType to the CreateForeignKey methods and to
        /// CreateAnnotations. When baseEntityType is left null, the type is added with no base
        /// entity type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts describe what the type gets, and most can be checked against this file:
            // 11 AddProperty calls, 6 AddIndex calls, 1 key, 6 foreign-key methods, and 5 derived
            // types matching the five override tables on ID. Adding or removing a member here
            // means updating the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZustaendigkeitenBase",
                typeof(ZustaendigkeitenBase),
                baseEntityType,
                discriminatorValue: "ZustaendigkeitenBase",
                derivedTypesCount: 5,
                propertyCount: 11,
                navigationCount: 9,
                foreignKeyCount: 6,
                unnamedIndexCount: 6,
                keyCount: 1);

            // ID is assigned by the database on insert (OnAdd), and changing it after a save
            // throws (Throw). With sentinel 0, an entity whose ID is still 0 counts as not yet
            // keyed. For example, a new row with ID = 0 is inserted without a value and receives
            // the identity value the server generates.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Collects one override per derived table, keyed by StoreObjectIdentifier, so that
            // under table-per-type mapping every derived table's ID column is tied to this single
            // key property.
            var relationalOverrides = new StoreObjectDictionary<RuntimeRelationalPropertyOverrides>();
            // Each propertyN local is only another reference to iD, so all five overrides below
            // describe the same property.
            RuntimeProperty property = iD;
            // columnNameOverridden is false with a null columnName, so the column keeps the
            // property's own name ID in AuftraegeZustaendigkeiten under schema QBASE.
            var override0 = new RuntimeRelationalPropertyOverrides(property, StoreObjectIdentifier.Table("AuftraegeZustaendigkeiten", "QBASE"), columnNameOverridden: false, columnName: null);
            relationalOverrides.Add(StoreObjectIdentifier.Table("AuftraegeZustaendigkeiten", "QBASE"), override0);
            RuntimeProperty property0 = iD;
            // Same pattern for the table in schema ZALLELIO; the key passed to Add must be the
            // identical table/schema pair given to the override, or lookups for that table will
            // miss it.
            var override1 = new RuntimeRelationalPropertyOverrides(property0, StoreObjectIdentifier.Table("MedDatZuständigkeiten", "ZALLELIO"), columnNameOverridden: false, columnName: null);
            relationalOverrides.Add(StoreObjectIdentifier.Table("MedDatZuständigkeiten", "ZALLELIO"), override1);
            RuntimeProperty property1 = iD;
            // Third derived table, back in schema QBASE like the first one.
            var override2 = new RuntimeRelationalPropertyOverrides(property1, StoreObjectIdentifier.Table("TeilnehmerZustaendigkeiten", "QBASE"), columnNameOverridden: false, columnName: null);
            relationalOverrides.Add(StoreObjectIdentifier.Table("TeilnehmerZustaendigkeiten", "QBASE"), override2);
            RuntimeProperty property2 = iD;
            // The derived tables sit in four schemas (QBASE, ZALLELIO, FILTER, VALDELOR), so each
            // StoreObjectIdentifier must pair the table with its own schema; a wrong schema points
            // the key at a table that does not exist.
            var override3 = new RuntimeRelationalPropertyOverrides(property2, StoreObjectIdentifier.Table("TeilnehmerfilterZuständigkeiten", "FILTER"), columnNameOverridden: false, columnName: null);
            relationalOverrides.Add(StoreObjectIdentifier.Table("TeilnehmerfilterZuständigkeiten", "FILTER"), override3);
            RuntimeProperty property3 = iD;
            // Fifth and last derived table, in schema VALDELOR, which brings the total to five and
            // matches derivedTypesCount.
            var override4 = new RuntimeRelationalPropertyOverrides(property3, StoreObjectIdentifier.Table("VerträgeZuständigkeiten", "VALDELOR"), columnNameOverridden: false, columnName: null);
            relationalOverrides.Add(StoreObjectIdentifier.Table("VerträgeZuständigkeiten", "VALDELOR"), override4);
            // Only after this annotation is attached does the relational layer see the five
            // per-table mappings of ID collected above.
            iD.AddAnnotation("Relational:RelationalOverrides", relationalOverrides);
            // ID is the only property in this file marked as a SQL Server identity column; every
            // other property below is explicitly set to None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable link column read by CreateForeignKey1, which matches it by the exact name
            // "AuftragKursNetVeranstaltungID", so renaming it here alone breaks that lookup.
            var auftragKursNetVeranstaltungID = runtimeEntityType.AddProperty(
                "AuftragKursNetVeranstaltungID",
                typeof(int?),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("AuftragKursNetVeranstaltungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<AuftragKursNetVeranstaltungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // None means SQL Server generates nothing for this column; the application always
            // supplies its value or leaves it null.
            auftragKursNetVeranstaltungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung is an optional string capped at 200 characters; that limit is part of
            // the column mapping.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Bezeichnung, Eigenschaften is given no maxLength here, so no length limit is
            // recorded for this optional string.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional link to Teilnehmerfilter through CreateForeignKey2; a null value means the
            // row belongs to no group.
            var gruppeID = runtimeEntityType.AddProperty(
                "GruppeID",
                typeof(int?),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("GruppeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<GruppeID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            gruppeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional link to Institutionen, wired up in CreateForeignKey3.
            var institutionID = runtimeEntityType.AddProperty(
                "InstitutionID",
                typeof(int?),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("InstitutionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<InstitutionID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            institutionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional link to Kontakte, wired up in CreateForeignKey4.
            var kontaktID = runtimeEntityType.AddProperty(
                "KontaktID",
                typeof(int?),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("KontaktID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<KontaktID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kontaktID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KursNetRolle is a nullable int that no foreign key or index in this file refers to,
            // so it is stored as a plain value.
            var kursNetRolle = runtimeEntityType.AddProperty(
                "KursNetRolle",
                typeof(int?),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("KursNetRolle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<KursNetRolle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kursNetRolle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional link to Mitarbeiter, wired up in CreateForeignKey5.
            var mitarbeiterID = runtimeEntityType.AddProperty(
                "MitarbeiterID",
                typeof(int?),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("MitarbeiterID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<MitarbeiterID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            mitarbeiterID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is a non-nullable int with sentinel 0, so a value of 0 is what EF treats as
            // unset. No foreign key or index refers to it.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ZustaendigkeitID is a non-nullable int and backs the only required foreign key
            // (CreateForeignKey6); with sentinel 0, a value of 0 means no principal has been
            // assigned yet.
            var zustaendigkeitID = runtimeEntityType.AddProperty(
                "ZustaendigkeitID",
                typeof(int),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("ZustaendigkeitID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<ZustaendigkeitID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            zustaendigkeitID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is the single column ID, and it is the only key this type declares, matching
            // keyCount 1.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the six indexes covers exactly one foreign-key column, one index per
            // relationship created below. Bezeichnung, Eigenschaften, KursNetRolle and Status get
            // none.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragKursNetVeranstaltungID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { gruppeID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { institutionID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { kontaktID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { mitarbeiterID });

            // Index on the required ZustaendigkeitID column, the sixth and last one, matching
            // unnamedIndexCount 6.
            var index4 = runtimeEntityType.AddIndex(
                new[] { zustaendigkeitID });

            // The returned entity type now has its properties, key and indexes, but no
            // relationships yet; those come from the CreateForeignKey methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragKursNetVeranstaltungID to the ID key of AuftraegeKursNetVeranstaltungen.
        /// FindKey on the principal's ID only succeeds if that type's own key was registered first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull with required false means that deleting a tracked principal makes EF
            // set this column to null on the tracked dependents, rather than deleting them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragKursNetVeranstaltungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            // Dependent-side reference from a ZustaendigkeitenBase to its single
            // AuftraegeKursNetVeranstaltungen, bound to the auto-property's backing field.
            var auftragKursNetVeranstaltung = declaringEntityType.AddNavigation("AuftragKursNetVeranstaltung",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeKursNetVeranstaltungen),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("AuftragKursNetVeranstaltung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<AuftragKursNetVeranstaltung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on the principal is named Ansprechpartner and is typed
            // List<ZustaendigkeitenBase>; the property and field names must exist on
            // AuftraegeKursNetVeranstaltungen, or the reflection lookup returns null.
            var ansprechpartner = principalEntityType.AddNavigation("Ansprechpartner",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<ZustaendigkeitenBase>),
                propertyInfo: typeof(AuftraegeKursNetVeranstaltungen).GetProperty("Ansprechpartner", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKursNetVeranstaltungen).GetField("<Ansprechpartner>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same optional pattern as CreateForeignKey1, here from GruppeID to the ID key of
        /// Teilnehmerfilter.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional, with ClientSetNull: a null GruppeID is allowed, and deleting a tracked
            // Teilnehmerfilter clears this column on its tracked dependents.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("GruppeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            var gruppe = declaringEntityType.AddNavigation("Gruppe",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnehmerfilter),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Gruppe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Gruppe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // On Teilnehmerfilter, the inverse collection is named ZustaendigkeitenBase, not
            // TeilnehmerZustaendigkeiten as on the other principals.
            var zustaendigkeitenBase = principalEntityType.AddNavigation("ZustaendigkeitenBase",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<ZustaendigkeitenBase>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnehmerfilter).GetProperty("ZustaendigkeitenBase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnehmerfilter).GetField("<ZustaendigkeitenBase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from InstitutionID to Institutionen, whose inverse collection is named
        /// TeilnehmerZustaendigkeiten.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull and required false, matching the nullable int? column added in Create.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstitutionID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            var institution = declaringEntityType.AddNavigation("Institution",
                runtimeForeignKey,
                onDependent: true,
                typeof(Institutionen),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Institution", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Institution>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            var teilnehmerZustaendigkeiten = principalEntityType.AddNavigation("TeilnehmerZustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<ZustaendigkeitenBase>),
                propertyInfo: typeof(Institutionen).GetProperty("TeilnehmerZustaendigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Institutionen).GetField("<TeilnehmerZustaendigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from KontaktID to Kontakte, with the same ClientSetNull behaviour and an
        /// inverse collection named TeilnehmerZustaendigkeiten.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Kontakte),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Kontakt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Kontakt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            var teilnehmerZustaendigkeiten = principalEntityType.AddNavigation("TeilnehmerZustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<ZustaendigkeitenBase>),
                propertyInfo: typeof(Kontakte).GetProperty("TeilnehmerZustaendigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Kontakte).GetField("<TeilnehmerZustaendigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from MitarbeiterID to Mitarbeiter, built the same way as the three methods
        /// before it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitarbeiterID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            // The navigation type is written fully qualified, so it names the entity class
            // Mitarbeiter in Priletra.life.data.EntityClasses.
            var mitarbeiter = declaringEntityType.AddNavigation("Mitarbeiter",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mitarbeiter),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Mitarbeiter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Mitarbeiter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            var teilnehmerZustaendigkeiten = principalEntityType.AddNavigation("TeilnehmerZustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<ZustaendigkeitenBase>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetProperty("TeilnehmerZustaendigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetField("<TeilnehmerZustaendigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The one required relationship: ZustaendigkeitID must point at an existing
        /// Zustaendigkeiten row.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade with required true means that deleting a Zustaendigkeiten also deletes its
            // ZustaendigkeitenBase rows. This fits the non-nullable int column, which could not be
            // set to null the way the other five can.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZustaendigkeitID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var zustaendigkeit = declaringEntityType.AddNavigation("Zustaendigkeit",
                runtimeForeignKey,
                onDependent: true,
                typeof(Zustaendigkeiten),
                propertyInfo: typeof(ZustaendigkeitenBase).GetProperty("Zustaendigkeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZustaendigkeitenBase).GetField("<Zustaendigkeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Zustaendigkeiten, named TeilnehmerZustaendigkeiten like those
            // on Institutionen, Kontakte and Mitarbeiter.
            var teilnehmerZustaendigkeiten = principalEntityType.AddNavigation("TeilnehmerZustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<ZustaendigkeitenBase>),
                propertyInfo: typeof(Zustaendigkeiten).GetProperty("TeilnehmerZustaendigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zustaendigkeiten).GetField("<TeilnehmerZustaendigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Takes the entity type returned by Create and attaches its table-level mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are all null, so the type maps to
            // its table only, not to a function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // TPT gives the root type and each derived type a table of its own. The per-table ID
            // overrides in Create depend on this strategy.
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
            // Root table schema QBASE; the derived tables name their own schemas in the ID
            // overrides.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The root table is named ZustaendigkeitenBase, the same as the discriminatorValue
            // given in Create.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZustaendigkeitenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false tells the SQL Server provider not to use an OUTPUT clause when saving this
            // type, so it reads generated values such as the identity ID back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
