/*
 * Builds the Entity Framework Core runtime metadata for the Transaktionen entity: fourteen scalar
 * properties, the TechDaten complex property with its own twelve columns, a primary key on ID, six
 * single-column indexes, and six optional many-to-one relationships with navigations on both ends.
 * Create must run first, because each CreateForeignKeyN finds its foreign key property by name on
 * the entity type that Create returned. Each CreateForeignKeyN also needs a principal entity type
 * that already has a key on its ID property. CreateAnnotations then maps the type to its table and
 * schema, and the complex type's columns go to that same table.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Every member is static and keeps no state of its own. All results are written into the
    /// RuntimeModel and RuntimeEntityType objects passed in, so the order of calls is the only
    /// coupling between the methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class TransaktionenEntityType
    {
        /// <summary>
        /// Registers and fills the entity type, then returns it so that the same instance can be
        /// handed to CreateForeignKeyN and CreateAnnotations. The base type stays null unless the
        /// caller passes one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime type how many members to expect. The 14 matches the
            // fourteen AddProperty calls below, and the six foreign keys and six indexes match
            // CreateForeignKey1 to 6 and index to index4. Snapshot tracking finds changes by
            // comparing current values with the copy taken when the entity was loaded or attached.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Transaktionen",
                typeof(Priletra.life.data.EntityClasses.Transaktionen),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                propertyCount: 14,
                complexPropertyCount: 1,
                navigationCount: 7,
                foreignKeyCount: 6,
                unnamedIndexCount: 6,
                keyCount: 1);

            // Every property resolves both the CLR property and the backing field of the
            // auto-property by reflection. DeclaredOnly means a member inherited from a base class
            // is not found. Sentinel 0 marks an ID of 0 as unset, so on insert the database
            // supplies the value; a non-zero ID counts as already set. Throw after save makes any
            // change to the ID of a saved entity raise an exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks the key column as a SQL Server IDENTITY column, which is where the OnAdd value
            // above comes from. It is the only property in this file with this strategy.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A nullable string limited to 100 characters. Most string columns here share that
            // limit, except Mandant at 50 and the TechDaten user columns at 4.
            var aktenzeichen = runtimeEntityType.AddProperty(
                "Aktenzeichen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Aktenzeichen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Aktenzeichen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 100);
            // The None strategy tells the SQL Server provider that this column has neither
            // identity nor sequence generation. Every non-key property in this file carries the
            // same annotation.
            aktenzeichen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, because the relationship in CreateForeignKey1 is optional; a null value
            // means the row has no Auftrag. CreateForeignKey1 looks this property up by the exact
            // name "AuftragID", so renaming it here breaks that lookup.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<AuftragID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key column used by CreateForeignKey2, which finds it by this name.
            var auftragsstufeID = runtimeEntityType.AddProperty(
                "AuftragsstufeID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("AuftragsstufeID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<AuftragsstufeID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            auftragsstufeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Aktenzeichen, this has no nullable flag, so the column is required. A null
            // Benutzer is rejected when saving, and the value is limited to 100 characters.
            var benutzer = runtimeEntityType.AddProperty(
                "Benutzer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Benutzer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Benutzer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 100);
            benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int whose sentinel 0 equals its default. No value generation is set, so
            // an unset Datentyp is simply stored as 0.
            var datentyp = runtimeEntityType.AddProperty(
                "Datentyp",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Datentyp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Datentyp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            datentyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key for CreateForeignKey3. Like DokumentID below, it points at
            // Dokumente, so one row can reference two different Dokumente records.
            var dokumentAntwortID = runtimeEntityType.AddProperty(
                "DokumentAntwortID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("DokumentAntwortID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<DokumentAntwortID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            dokumentAntwortID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key for CreateForeignKey4, the second reference to Dokumente.
            var dokumentID = runtimeEntityType.AddProperty(
                "DokumentID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("DokumentID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<DokumentID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            dokumentID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 100 characters, with no relationship attached.
            var fortsetzungKennung = runtimeEntityType.AddProperty(
                "FortsetzungKennung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("FortsetzungKennung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<FortsetzungKennung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 100);
            fortsetzungKennung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required bool whose sentinel false equals its default, so a row that never sets
            // IstAsync is stored as false.
            var istAsync = runtimeEntityType.AddProperty(
                "IstAsync",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("IstAsync", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<IstAsync>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: false);
            istAsync.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 100 characters.
            var kennung = runtimeEntityType.AddProperty(
                "Kennung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Kennung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Kennung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 100);
            kennung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required string and the only scalar string here with a 50-character limit. For
            // example, a 51-character Mandant exceeds the column size.
            var mandant = runtimeEntityType.AddProperty(
                "Mandant",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Mandant", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Mandant>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 50);
            mandant.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key for CreateForeignKey5, which targets PersonenBase.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("PersonID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<PersonID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key for CreateForeignKey6. It is the last of the fourteen scalar
            // properties.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the single complex property that complexPropertyCount reserves. Its twelve
            // properties live on the complex type, not on this entity, so they are not part of the
            // count of 14.
            TransaktionenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key has exactly one column, ID, matching keyCount 1. CreateForeignKeyN on other
            // types locate a principal's key the same way, through FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Only after this call is the key the primary key rather than just an alternate key.
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the six nullable foreign key columns gets its own single-column index, in
            // the same order as the properties, to support lookups and joins by that column. The
            // index variables are not used afterwards.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            // Index on AuftragsstufeID.
            var index0 = runtimeEntityType.AddIndex(
                new[] { auftragsstufeID });

            // Index on DokumentAntwortID.
            var index1 = runtimeEntityType.AddIndex(
                new[] { dokumentAntwortID });

            // Index on DokumentID.
            var index2 = runtimeEntityType.AddIndex(
                new[] { dokumentID });

            // Index on PersonID.
            var index3 = runtimeEntityType.AddIndex(
                new[] { personID });

            // Sixth and last index, matching unnamedIndexCount 6.
            var index4 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The caller needs this instance for the foreign key methods and CreateAnnotations. A
            // second lookup in the model is not needed.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragID to the principal's key on ID. FindProperty and FindKey return null when
        /// the member is missing, and the ! operators only silence the nullable warnings. Both this
        /// type and the principal must therefore have been filled by their Create methods first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull means that when a tracked principal is deleted, EF sets AuftragID to
            // null on tracked dependents, with no cascade delete. Not unique makes this
            // many-to-one, and not required matches the nullable int? column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false);

            // onDependent true puts this reference navigation on Transaktionen. Its type must be
            // the principal's CLR type, Auftraege.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Auftrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // The inverse collection on the principal is a List of Transaktionen. It is looked up
            // on Auftraege itself, so the property must be declared there and not inherited.
            var transaktionen = principalEntityType.AddNavigation("Transaktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Transaktionen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetProperty("Transaktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetField("<Transaktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Returns the key so the caller can keep or further configure the relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same optional many-to-one pattern as CreateForeignKey1, here from AuftragsstufeID to the
        /// ID key of the principal passed in.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull, not unique and not required, as with every relationship in this file.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragsstufeID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false);

            // Reference navigation typed as AuftraegeStufen, which must be the CLR type of the
            // principal passed in.
            var auftragsstufe = declaringEntityType.AddNavigation("Auftragsstufe",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.AuftraegeStufen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Auftragsstufe", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Auftragsstufe>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // The inverse collection reuses the name Transaktionen. That name is only unique per
            // principal type, so it does not clash with the collection of the same name on
            // Auftraege.
            var transaktionen = principalEntityType.AddNavigation("Transaktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Transaktionen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeStufen).GetProperty("Transaktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeStufen).GetField("<Transaktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Returns the AuftragsstufeID relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// First of the two relationships to Dokumente, keyed by DokumentAntwortID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The FK column is optional, so a row without a DokumentAntwort keeps
            // DokumentAntwortID as null.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DokumentAntwortID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false);

            // Reference navigation named DokumentAntwort, held in its own backing field and
            // separate from Dokument.
            var dokumentAntwort = declaringEntityType.AddNavigation("DokumentAntwort",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Dokumente),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("DokumentAntwort", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<DokumentAntwort>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Two relationships target Dokumente, so each needs a different inverse collection.
            // This one is named TransaktionenAnwort, exactly as spelled on Dokumente, and the
            // lookup fails if the names differ.
            var transaktionenAnwort = principalEntityType.AddNavigation("TransaktionenAnwort",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Transaktionen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumente).GetProperty("TransaktionenAnwort", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumente).GetField("<TransaktionenAnwort>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Returns the DokumentAntwortID relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Second relationship to Dokumente, keyed by DokumentID. It is independent of
        /// CreateForeignKey3 even though both principals are the same type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same optional, non-unique, ClientSetNull configuration. Deleting a tracked Dokumente
            // record clears DokumentID and DokumentAntwortID only on tracked rows that reference
            // it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DokumentID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false);

            // Reference navigation named Dokument, typed as Dokumente.
            var dokument = declaringEntityType.AddNavigation("Dokument",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Dokumente),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Dokument", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Dokument>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Inverse collection Transaktionen on Dokumente, paired with DokumentID, while
            // TransaktionenAnwort pairs with DokumentAntwortID.
            var transaktionen = principalEntityType.AddNavigation("Transaktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Transaktionen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Dokumente).GetProperty("Transaktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Dokumente).GetField("<Transaktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Returns the DokumentID relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from PersonID to the ID key of PersonenBase.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal passed in must be the PersonenBase entity type, since the navigations
            // below are resolved against that class.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false);

            // The reference navigation is typed PersonenBase, so the Person property holds that
            // type.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Person", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Person>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Because of DeclaredOnly, the Transaktionen collection must be declared on
            // PersonenBase itself. A declaration only on a derived class would give a null
            // PropertyInfo here.
            var transaktionen = principalEntityType.AddNavigation("Transaktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Transaktionen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Transaktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Transaktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Returns the PersonID relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sixth and last relationship, from TeilnahmeverlaufID to Teilnahmeverlauf, matching
        /// foreignKeyCount 6.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional and ClientSetNull, like the other five.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false);

            // Reference navigation typed Teilnahmeverlauf, which has the same name as the property
            // holding it.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Inverse collection Transaktionen on Teilnahmeverlauf.
            var transaktionen = principalEntityType.AddNavigation("Transaktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Transaktionen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Transaktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Transaktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false);

            // Returns the TeilnahmeverlaufID relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Needs the type returned by Create. It adds the relational mapping, so the type maps to a
        /// table rather than a function, query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function name, SQL query and view names below leave only the table mapping
            // in effect.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All of the entity's columns, including the TechDaten columns, live in this schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "BAMF");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name for the entity. The TechDaten complex type repeats it so that its columns
            // land in this same table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Transaktionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use a plain OUTPUT clause on save
            // statements. It still reads back the generated identity ID another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property. Create calls it with the entity type under
        /// construction.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property and its twelve scalar properties, sets their column names,
            /// and returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // The complex type is not nullable, so every Transaktionen row needs a TechDaten
                // value when saved. Property lookup uses only public members and field lookup only
                // non-public ones. Its twelve-property count matches the AddProperty calls below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Transaktionen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetProperty("TechDaten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Transaktionen).GetField("<TechDaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    nullable: false,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Complex type members are added to techDaten.ComplexType, not to the entity, and
                // they have no key of their own.
                var techDatenType = techDaten.ComplexType;
                // Unlike the entity, TechDatenType uses explicitly named private fields such as
                // _archiviert, so EF reads and writes these fields directly. Renaming a field
                // breaks the GetField lookup.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                // Each complex member is mapped to the column named by its member name with a
                // TechDaten prefix. For example, Archiviert becomes TechDatenArchiviert in the
                // shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                // No value generation for any TechDaten column.
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date, mapped to TechDatenArchiviertDatum.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                // Column name override for ArchiviertDatum.
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // User columns in TechDaten are limited to 4 characters. For example, a
                // five-character user value exceeds the TechDatenArchiviertUser column.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                // Column name override for ArchiviertUser.
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required date whose sentinel is the 0001-01-01 default, which equals
                // default(DateTime). An unset ErstelltDatum is stored as that value, because
                // nothing generates it.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // Column name override for ErstelltDatum.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No nullable flag, so ErstelltUser is required. It is the only required string in
                // TechDaten, limited to 4 characters.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    maxLength: 4);
                // Column name override for ErstelltUser.
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date mapped to TechDatenGeaendertDatum.
                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                // Column name override for GeaendertDatum.
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable user value limited to 4 characters.
                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                // Column name override for GeaendertUser.
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool whose sentinel false equals its default.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                // Column name override for Geloescht.
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date mapped to TechDatenGeloeschtDatum.
                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                // Column name override for GeloeschtDatum.
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable user value limited to 4 characters.
                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                // Column name override for GeloeschtUser.
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string limited to 50 characters. The name is used as it stands.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                // Column name override for V5DbName.
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int, the twelfth and last complex member.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                // Column name override for V5ID.
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type carries the same relational annotations as the entity, so its
                // columns resolve to the same schema and table.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                // Must match the entity's schema, or the TechDaten columns would map to a
                // different schema than the rest of the row.
                techDatenType.AddAnnotation("Relational:Schema", "BAMF");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                // Same table as the entity, so TechDaten is stored inline in each Transaktionen
                // row.
                techDatenType.AddAnnotation("Relational:TableName", "Transaktionen");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Create ignores the return value, because the
                // property is already attached to the entity type.
                return techDaten;
            }
        }
    }
}
