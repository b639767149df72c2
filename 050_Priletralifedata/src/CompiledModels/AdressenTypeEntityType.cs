/*
 * Describes to Entity Framework Core at runtime an address type that AdressenBase owns one-to-one,
 * with its values stored as Anschrift-prefixed columns of the QBASE.AdressenBase table. Create
 * registers the type, its six string properties, a shadow integer key and the primary key.
 * CreateForeignKey1 then ties that key to the owner's ID and adds the owner's Anschrift
 * navigation. CreateAnnotations sets the table mapping. CreateForeignKey1 must run after Create,
 * because it looks up the AdressenBaseID property that Create adds, and the principal must already
 * have a key on ID.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class AdressenTypeEntityType
    {
        /// <summary>
        /// Builds the entity type and returns it so that the caller can pass it to
        /// CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this method and CreateForeignKey1 add: seven properties
            // (AdressenBaseID plus six strings), one key and one foreign key. Keep them in step
            // when adding or removing members.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.ValueTypeClasses.AdressenType",
                typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType),
                baseEntityType,
                propertyCount: 7,
                foreignKeyCount: 1,
                keyCount: 1,
                complexPropertyCount: 0);

            // No property or field is given, so this is a shadow property whose value lives only
            // in the change tracker. Throw makes a save fail if the key is changed after it was
            // stored, and sentinel 0 means a value of 0 counts as not yet set.
            var aDRESSENBASEID = runtimeEntityType.AddProperty(
                "AdressenBaseID",
                typeof(int),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // No identity generation applies here; the value comes from the owner's ID through the
            // foreign key.
            aDRESSENBASEID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EF reads and writes the value through the private field _hausNr, found by
            // reflection, rather than through the property. A null value is allowed, and the
            // column holds at most 16 characters.
            var hausNr = runtimeEntityType.AddProperty(
                "HausNr",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("HausNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_hausNr", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 16);
            // The Anschrift prefix keeps these columns apart from the owner's own columns in the
            // shared table.
            hausNr.AddAnnotation("Relational:ColumnName", "AnschriftHausNr");
            hausNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ort = runtimeEntityType.AddProperty(
                "Ort",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Ort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_ort", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            ort.AddAnnotation("Relational:ColumnName", "AnschriftOrt");
            ort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plz is a string, not a number, so leading zeros survive; its length is capped at 15.
            var plz = runtimeEntityType.AddProperty(
                "Plz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Plz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_plz", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 15);
            plz.AddAnnotation("Relational:ColumnName", "AnschriftPlz");
            plz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var postfach = runtimeEntityType.AddProperty(
                "Postfach",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Postfach", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_postfach", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            postfach.AddAnnotation("Relational:ColumnName", "AnschriftPostfach");
            postfach.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The C# name keeps the ß, so the reflection lookups must use that exact spelling.
            var straße = runtimeEntityType.AddProperty(
                "Straße",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Straße", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_straße", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            // The column name writes ss instead of ß, so a rename on either side must keep this
            // mapping in step.
            straße.AddAnnotation("Relational:ColumnName", "AnschriftStrasse");
            straße.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zustellzusatz = runtimeEntityType.AddProperty(
                "Zustellzusatz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Zustellzusatz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_zustellzusatz", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            zustellzusatz.AddAnnotation("Relational:ColumnName", "AnschriftZustellzusatz");
            zustellzusatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The owner's ID doubles as this type's primary key, so each owner has at most one
            // address row.
            var key = runtimeEntityType.AddKey(
                new[] { aDRESSENBASEID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the address key to the principal's ID and returns the foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators assume that Create has already added AdressenBaseID and
            // that the principal has a key on ID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AdressenBaseID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // The navigation sits on the principal, not on the dependent. It is bound to the
            // auto-property's backing field, and eagerLoaded loads the address with every
            // AdressenBase query.
            var anschrift = principalEntityType.AddNavigation("Anschrift",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("Anschrift", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<Anschrift>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping once the type exists; the null annotations leave function,
        /// SQL query and view mappings unset.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is AdressenBase, so the address columns go into the table named for
            // the owning class.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AdressenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
