/*
 * Builds Entity Framework Core runtime metadata for ZeugnisseVorlagenEintraege, where each row
 * ties one ZeugnisseFaecher record to one ZeugnisseVorlagen record. Create registers the entity
 * with its three int properties, the primary key and two indexes. CreateForeignKey1 and
 * CreateForeignKey2 then add one relationship each, with a navigation on both ends.
 * CreateAnnotations maps the entity to its table. The foreign-key methods find FachID,
 * ZeugnisvorlageID and the principals' ID keys by name, so Create must have run here and the
 * principal types must already have a key on ID.
 */
namespace Priletra.life.data.CompiledModels {
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    
    [EntityFrameworkInternal]
    public class ZeugnisseVorlagenEintraegeEntityType
    {
        /// <summary>
        /// The counts cover everything later added to this type: three properties and one key and
        /// two indexes here, plus the two foreign keys and two dependent-side navigations (Fach,
        /// Zeugnisvorlage) that CreateForeignKey1 and CreateForeignKey2 add.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege",
                typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID gets its value on insert from the identity column. Sentinel 0 means a new entity
            // whose ID is still 0 counts as unset, so EF leaves it to the database. Throw makes
            // SaveChanges fail if ID is changed after the row was saved. The backing field is
            // found by the compiler's auto-property name, so turning ID into a hand-written
            // property makes GetField return null.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // FachID is a plain foreign-key column: sentinel 0 marks it unset, and the None
            // strategy on the next statement keeps SQL Server from treating it as an identity.
            var fachID = runtimeEntityType.AddProperty(
                "FachID",
                typeof(int),
                sentinel: 0,
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetProperty("FachID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetField("<FachID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            fachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zeugnisvorlageID = runtimeEntityType.AddProperty(
                "ZeugnisvorlageID",
                typeof(int),
                sentinel: 0,
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetProperty("ZeugnisvorlageID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetField("<ZeugnisvorlageID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            zeugnisvorlageID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone; FachID and ZeugnisvorlageID are not part of it, so the
            // same pair may occur in more than one row.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One unnamed index per foreign-key column, matching the two relationships added
            // later.
            var index = runtimeEntityType.AddIndex(
                new[] { fachID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { zeugnisvorlageID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links FachID to the principal's key on ID. Required means every entry needs a Fach;
        /// unique false lets one Fach have many entries. Restrict keeps a delete of a Fach from
        /// cascading to its entries. The ! only silences nullability warnings, so a missing
        /// property or key still passes null on.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FachID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true,
                unique: false);

            // Fach is the reference from entry to its Fach. FieldDuringConstruction makes EF write
            // the backing field while materializing and use the property otherwise.
            var fach = declaringEntityType.AddNavigation("Fach",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.ZeugnisseFaecher),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetProperty("Fach", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetField("<Fach>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // The inverse collection on ZeugnisseFaecher is typed as List of entries and uses the
            // same field-during-construction access.
            var verwendeteEintraege = principalEntityType.AddNavigation("VerwendeteEintraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetProperty("VerwendeteEintraege", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetField("<VerwendeteEintraege>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Same shape as CreateForeignKey1, but for ZeugnisvorlageID against the template's ID key:
        /// required, not unique, deletes restricted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZeugnisvorlageID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true,
                unique: false);

            // Zeugnisvorlage is the reference from an entry to its template.
            var zeugnisvorlage = declaringEntityType.AddNavigation("Zeugnisvorlage",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetProperty("Zeugnisvorlage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege).GetField("<Zeugnisvorlage>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // Eintraege is the template's collection of its entries, the inverse of
            // Zeugnisvorlage.
            var eintraege = principalEntityType.AddNavigation("Eintraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ZeugnisseVorlagenEintraege>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagen).GetProperty("Eintraege", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeugnisseVorlagen).GetField("<Eintraege>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Null function, SQL query and view settings leave the entity mapped to the table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in schema ZALLELIO, not the default dbo, so raw SQL against it must
            // qualify the table name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and saves for this entity go to ZALLELIO.ZeugnisseVorlagenEintraege.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZeugnisseVorlagenEintraege");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider reads back the generated ID on insert without an
            // OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
