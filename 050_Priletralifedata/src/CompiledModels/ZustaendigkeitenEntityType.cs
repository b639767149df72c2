/*
 * Builds the runtime Entity Framework Core metadata for the Zustaendigkeiten entity, which maps to
 * table QBASE.Zustaendigkeiten. Create registers the entity type on the model with its sixteen
 * scalar properties and passes it to TechDatenComplexProperty.Create for the TechDaten columns. It
 * then sets the primary key on ID and one index on each of the two foreign-key columns.
 * CreateForeignKey1 and CreateForeignKey2 link the entity to Kontaktefilter and Mandanten and add
 * navigations on both ends. They look up properties and keys by name, so they can run only after
 * Create has run for this type and for the principal type. CreateAnnotations adds the table
 * mapping and SQL Server save settings.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public partial class ZustaendigkeitenEntityType
    {
        /// <summary>
        /// baseEntityType defaults to null and is only passed through to AddEntityType; nothing
        /// else in this method depends on it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts describe what gets attached to this type: 16 scalar properties, one
            // complex property, one key and two unnamed indexes added by Create, plus the two
            // foreign keys the CreateForeignKey methods add later.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Zustaendigkeiten",
                typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten),
                baseEntityType,
                propertyCount: 16,
                complexPropertyCount: 1,
                navigationCount: 4,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID gets its value on insert and may not change once saved. With sentinel 0, a new
            // entity whose ID is still 0 is inserted without an ID and receives the database's
            // value, e.g. 42 written back after SaveChanges. Assigning a different ID to a saved
            // entity makes SaveChanges throw.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server assign ID through an IDENTITY column; every other
            // property in this type uses None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable flag, so Bezeichnung is required and limited to 200 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("Bezeichnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<Bezeichnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local variable drops the umlaut, but the property name and backing field keep
            // "Gültigkeit", so the reflection lookups must use that exact spelling. Sentinel 0, no
            // value generation.
            var gueltigkeit = runtimeEntityType.AddProperty(
                "Gültigkeit",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("Gültigkeit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<Gültigkeit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            gueltigkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int; no key, index or foreign key in this file uses it.
            var internArt = runtimeEntityType.AddProperty(
                "InternArt",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("InternArt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<InternArt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            internArt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // From here through IstVertragZust come ten non-nullable bools, each with sentinel
            // false and no value generation.
            var istAuftragZust = runtimeEntityType.AddProperty(
                "IstAuftragZust",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstAuftragZust", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstAuftragZust>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istAuftragZust.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istBenutzer = runtimeEntityType.AddProperty(
                "IstBenutzer",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstBenutzer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstBenutzer>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istBenutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istGruppenZust = runtimeEntityType.AddProperty(
                "IstGruppenZust",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstGruppenZust", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstGruppenZust>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istGruppenZust.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istInstitut = runtimeEntityType.AddProperty(
                "IstInstitut",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstInstitut", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstInstitut>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istInstitut.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istIntern = runtimeEntityType.AddProperty(
                "IstIntern",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstIntern", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstIntern>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istIntern.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istKontakt = runtimeEntityType.AddProperty(
                "IstKontakt",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstKontakt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstKontakt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istKontakt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istKontaktAp = runtimeEntityType.AddProperty(
                "IstKontaktAp",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstKontaktAp", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstKontaktAp>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istKontaktAp.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The name contains 'ß' and the reflection lookups must keep that exact spelling.
            var istMaßnahmeZust = runtimeEntityType.AddProperty(
                "IstMaßnahmeZust",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstMaßnahmeZust", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstMaßnahmeZust>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istMaßnahmeZust.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istRehaZust = runtimeEntityType.AddProperty(
                "IstRehaZust",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstRehaZust", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstRehaZust>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istRehaZust.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istVertragZust = runtimeEntityType.AddProperty(
                "IstVertragZust",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("IstVertragZust", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<IstVertragZust>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istVertragZust.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable foreign-key column used by CreateForeignKey1; being int? is what allows
            // ClientSetNull to clear it.
            var kontaktkategorieID = runtimeEntityType.AddProperty(
                "KontaktkategorieID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("KontaktkategorieID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<KontaktkategorieID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            kontaktkategorieID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable foreign-key column used by CreateForeignKey2; the required relationship
            // to Mandanten relies on it always holding a value.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("MandantID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<MandantID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Runs after the scalar properties and before the key; the TechDaten members become
            // further columns of this same table. The return value is discarded because the
            // complex property is already attached to runtimeEntityType.
            ZustaendigkeitenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column key on ID; SetPrimaryKey makes it the key EF uses to identify tracked
            // instances and the key other entities' foreign keys can target.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One unnamed index per foreign-key column, KontaktkategorieID here and MandantID
            // next, matching unnamedIndexCount 2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { kontaktkategorieID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // Returned without foreign keys or table annotations; CreateForeignKey1,
            // CreateForeignKey2 and CreateAnnotations must still be called on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Precondition: declaringEntityType is this entity, and principalEntityType is
        /// Kontaktefilter with a key on its ID property. The '!' operators assume both lookups
        /// succeed.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional relationship, since required is not set. With ClientSetNull, deleting a
            // tracked Kontaktefilter sets KontaktkategorieID to null on the tracked
            // Zustaendigkeiten pointing at it instead of deleting them. E.g. deleting filter 7
            // with two loaded dependents saves both rows with KontaktkategorieID NULL.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktkategorieID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // Dependent-side reference: Zustaendigkeiten.Kontaktkategorie holds the Kontaktefilter
            // that KontaktkategorieID points to.
            var kontaktkategorie = declaringEntityType.AddNavigation("Kontaktkategorie",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Kontaktefilter),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("Kontaktkategorie", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<Kontaktkategorie>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on Kontaktefilter, a List holding the dependents that reference
            // it. CreateForeignKey2 adds a navigation of the same name on Mandanten; each belongs
            // to its own principal type.
            var zustaendigkeiten = principalEntityType.AddNavigation("Zustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Zustaendigkeiten>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Kontaktefilter).GetProperty("Zustaendigkeiten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Kontaktefilter).GetField("<Zustaendigkeiten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same steps as CreateForeignKey1, but toward Mandanten over MandantID, and with a
        /// required relationship.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required with Cascade: every Zustaendigkeiten row needs a Mandant, and deleting a
            // Mandant deletes its dependents too. E.g. removing a Mandant with three tracked
            // Zustaendigkeiten marks all three as deleted on SaveChanges.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference to the Mandanten entity that MandantID points to.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("Mandant", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on Mandanten, listing each Zustaendigkeiten that belongs to it.
            var zustaendigkeiten = principalEntityType.AddNavigation("Zustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Zustaendigkeiten>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Zustaendigkeiten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Zustaendigkeiten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Call this on the type returned by Create; it adds table and SQL Server settings,
        /// separate from the properties, keys and relationships.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view names mean the type maps only to the table named
            // below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Zustaendigkeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False tells the SQL Server provider not to read back values such as the new ID
            // through an OUTPUT clause when saving rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
