/*
 * Builds the runtime Entity Framework Core metadata for the PersonenBase entity. Create registers
 * the type in a RuntimeModel with its thirteen scalar properties, its primary key and two indexes.
 * CreateForeignKey1 and CreateForeignKey2 then link it to Positionen and FirmenAbteilungen, with
 * navigations on both ends. CreateAnnotations maps it table-per-type to QBASE.PersonenBase. The
 * foreign-key methods look up properties by name, so Create must already have run on the declaring
 * type, and each principal type must already have its ID property and key. The members are static
 * and share no state; all results go into the model objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods, and each one adds to the model object it is given instead
    /// of building a new model.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class PersonenBaseEntityType
    {
        /// <summary>
        /// Returns the new entity type after adding its properties, key and indexes. baseEntityType
        /// defaults to null, so PersonenBase becomes a root type unless a base is passed. Foreign
        /// keys and navigations are left to the CreateForeignKey methods.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // These counts describe the finished type. 13 matches the properties added below, 2
            // foreign keys match CreateForeignKey1 and CreateForeignKey2, 2 unnamed indexes match
            // the PositionID and VorgesetzteAbteilungID indexes, and 1 key is the ID primary key.
            // Keep each count in step when adding or removing such members.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.PersonenBase",
                typeof(Priletra.life.data.EntityClasses.PersonenBase),
                baseEntityType,
                discriminatorValue: "PersonenBase",
                derivedTypesCount: 7,
                propertyCount: 13,
                navigationCount: 55,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // The store generates ID on insert. With sentinel 0, an entity whose ID is still 0
            // counts as not yet keyed, and afterSaveBehavior Throw makes saving fail if ID changes
            // on an already saved entity. DeclaredOnly finds ID only if PersonenBase declares it
            // itself, and the ! only silences the null warning.
            var iD = runtimeEntityType.AddProperty("ID", typeof(int), propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), valueGenerated: ValueGenerated.OnAdd, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: 0);
            // Collects per-table settings for the ID column across the tables of the TPT layout.
            // The dictionary is keyed by StoreObjectIdentifier, so the key given to Add must name
            // the same table and schema as the override stored under it.
            var PersonenBaseTablePropertyOverrides = new Microsoft.EntityFrameworkCore.Metadata.StoreObjectDictionary<Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides>();
            // Each override ties ID to one table. The false and null arguments leave the column
            // name unchanged, so the column is still called ID in that table.
            var iDFaelle = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD, Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("Fälle", "QBASE"),
                false, null);
            PersonenBaseTablePropertyOverrides.Add(StoreObjectIdentifier.Table("Fälle", "QBASE"), iDFaelle);
            var iDInstitutionenAnsprechpartner = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD, Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("InstitutionenAnsprechpartner", "QBASE"),
                false, null);
            PersonenBaseTablePropertyOverrides.Add(StoreObjectIdentifier.Table("InstitutionenAnsprechpartner", "QBASE"), iDInstitutionenAnsprechpartner);
            var iDKontakteAnsprechpartner = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD, Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("KontakteAnsprechpartner", "QBASE"),
                false, null);
            PersonenBaseTablePropertyOverrides.Add(StoreObjectIdentifier.Table("KontakteAnsprechpartner", "QBASE"), iDKontakteAnsprechpartner);
            var iDMandantenMitarbeiter = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD, Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("MandantenMitarbeiter", "QBASE"),
                false, null);
            PersonenBaseTablePropertyOverrides.Add(StoreObjectIdentifier.Table("MandantenMitarbeiter", "QBASE"), iDMandantenMitarbeiter);
            // Mieter is in the QRENT schema and Mitglieder (next) in QCLUB, while the other five
            // tables are in QBASE. Schema and table name must both match in the identifier and in
            // the Add key.
            var iDMieter = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD, Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("Mieter", "QRENT"),
                false, null);
            PersonenBaseTablePropertyOverrides.Add(StoreObjectIdentifier.Table("Mieter", "QRENT"), iDMieter);
            var iDMitglieder = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD, Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("Mitglieder", "QCLUB"),
                false, null);
            PersonenBaseTablePropertyOverrides.Add(StoreObjectIdentifier.Table("Mitglieder", "QCLUB"), iDMitglieder);
            var iDTeilnehmer = new Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
                iD, Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("Teilnehmer", "QBASE"),
                false, null);
            PersonenBaseTablePropertyOverrides.Add(StoreObjectIdentifier.Table("Teilnehmer", "QBASE"), iDTeilnehmer);
            // Attaching the dictionary as the Relational:RelationalOverrides annotation is what
            // makes the seven per-table entries part of the mapping. Without this line, the
            // overrides built above would have no effect.
            iD.AddAnnotation("Relational:RelationalOverrides", PersonenBaseTablePropertyOverrides);
            // Only ID uses IdentityColumn. Every property below is set to None, so SQL Server
            // generates no values for them.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // A nullable string capped at 200 characters. Ausweisnummer below allows 50, and
            // Geburtsname and Geburtsort allow 100. Bemerkungen and Eigenschaften pass no
            // maxLength, so no limit is set for them here.
            var abteilung = runtimeEntityType.AddProperty(
                "Abteilung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Abteilung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Abteilung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            abteilung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var ausweisnummer = runtimeEntityType.AddProperty(
                "Ausweisnummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Ausweisnummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Ausweisnummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            ausweisnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Geburtsdatum, Geschlecht and the three ID columns that follow are nullable value
            // types. A missing value is therefore stored as null rather than as a default such as
            // 0 or DateTime.MinValue.
            var geburtsdatum = runtimeEntityType.AddProperty(
                "Geburtsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Geburtsdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Geburtsdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            geburtsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var geburtsname = runtimeEntityType.AddProperty(
                "Geburtsname",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Geburtsname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Geburtsname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            geburtsname.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var geburtsort = runtimeEntityType.AddProperty(
                "Geburtsort",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Geburtsort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Geburtsort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            geburtsort.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var geschlecht = runtimeEntityType.AddProperty(
                "Geschlecht",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Geschlecht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Geschlecht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            geschlecht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IstStaatenlos is the only non-nullable property besides ID, so every row carries a
            // value. Its sentinel false equals the bool default.
            var istStaatenlos = runtimeEntityType.AddProperty(
                "IstStaatenlos",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("IstStaatenlos", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<IstStaatenlos>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            istStaatenlos.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CreateForeignKey1 looks up PositionID by this exact name. Renaming it here without
            // changing that lookup makes FindProperty return null.
            var positionID = runtimeEntityType.AddProperty(
                "PositionID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("PositionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<PositionID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            positionID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CreateForeignKey2 looks up VorgesetzteAbteilungID by name, so the same renaming rule
            // applies as for PositionID.
            var vorgesetzteAbteilungID = runtimeEntityType.AddProperty(
                "VorgesetzteAbteilungID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("VorgesetzteAbteilungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<VorgesetzteAbteilungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vorgesetzteAbteilungID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // VorgesetztePersonID stays a plain nullable int in this type: Create gives it no
            // index, and neither CreateForeignKey method uses it.
            var vorgesetztePersonID = runtimeEntityType.AddProperty(
                "VorgesetztePersonID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("VorgesetztePersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<VorgesetztePersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vorgesetztePersonID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone. Both CreateForeignKey methods find the principal's key
            // the same way, by an array holding that type's ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed indexes on the two foreign key columns support queries and joins that filter
            // on PositionID or VorgesetzteAbteilungID, such as loading all persons of one
            // position.
            var index = runtimeEntityType.AddIndex(
                new[] { positionID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { vorgesetzteAbteilungID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links PositionID on the declaring type to the ID key of principalEntityType, which this
        /// method treats as Positionen. declaringEntityType must already hold the properties added
        /// by Create.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, deleting a Positionen entity makes EF set PositionID to null
            // only on dependents it is tracking. The database is not told to update any other
            // rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PositionID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // Position is the reference on the person side (onDependent true). Personen below is
            // the collection on Positionen, typed List<PersonenBase>, so both ends of this one
            // foreign key are wired in this method.
            var position = declaringEntityType.AddNavigation("Position",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Positionen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Position", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Position>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Reflection here targets Positionen, not PersonenBase, because the Personen
            // collection is declared on the principal class.
            var personen = principalEntityType.AddNavigation("Personen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.PersonenBase>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Positionen).GetProperty("Personen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Positionen).GetField("<Personen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With Cascade, deleting a FirmenAbteilungen entity also deletes the dependents whose
            // VorgesetzteAbteilungID points at it. CreateForeignKey1's ClientSetNull only clears
            // the reference instead. For example, deleting department 5 removes persons with
            // VorgesetzteAbteilungID 5 rather than nulling that column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VorgesetzteAbteilungID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

            // VorgesetzteAbteilung is the reference from a person to its FirmenAbteilungen row.
            // Its backing field must follow the auto-property naming, or GetField returns null.
            var vorgesetzteAbteilung = declaringEntityType.AddNavigation("VorgesetzteAbteilung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenAbteilungen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("VorgesetzteAbteilung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<VorgesetzteAbteilung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // UntergeordnetePersonen is the inverse collection on FirmenAbteilungen, typed
            // List<PersonenBase>. As with Personen, reflection targets the principal class that
            // declares it.
            var untergeordnetePersonen = principalEntityType.AddNavigation("UntergeordnetePersonen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.PersonenBase>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenAbteilungen).GetProperty("UntergeordnetePersonen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenAbteilungen).GetField("<UntergeordnetePersonen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the table mapping for the whole type. It takes the entity type as a parameter, so
        /// Create must already have added that type to the model.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function, SQL query, view name and view schema (below) mean the type is read
            // only from its table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // TPT maps PersonenBase to its own table and each derived type to a separate table
            // that shares the ID. This is why ID carries overrides for seven further tables in
            // Create.
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PersonenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, saves to this SQL Server table do not use an OUTPUT
            // clause to read back generated values such as the identity ID. EF uses a different
            // statement form instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
