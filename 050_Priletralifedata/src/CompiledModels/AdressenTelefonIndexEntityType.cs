/*
 * Registers the AdressenTelefonIndex entity in an EF Core runtime model. It describes six mapped
 * properties, a primary key on ID, and one index on each of the three foreign-key columns. The
 * CreateForeignKey methods link AdresseID, FirmaID and PersonID to the ID key of an address, firm
 * or person principal, and add a navigation on each side. They find those columns by name, so
 * Create must have run on the declaring type first, and each principal must already have its ID
 * key. CreateAnnotations maps the entity to table AdressenTelefonIndex in schema QBASE.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq.Expressions;
using System.Numerics;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and no state, so the model builder can call them in
    /// whatever order the dependencies above allow.
    /// </summary>
    [EntityFrameworkInternal]
    public class AdressenTelefonIndexEntityType
    {
        /// <summary>
        /// A null baseEntityType registers the entity with no base type in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts are declarations that must match what is actually added: 6 properties
            // below, 1 key, 3 unnamed indexes, and 3 foreign keys with their 3 dependent-side
            // navigations from the CreateForeignKey methods. Adding a property or relation here
            // means updating these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AdressenTelefonIndex",
                typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 3,
                keyCount: 1,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                namedIndexCount: 0);

            // Giving the compiler-generated backing field lets EF read and write the value without
            // calling the property accessors.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Together with ValueGenerated.OnAdd and sentinel 0, an entity whose ID is still 0 is
            // treated as new, and SQL Server assigns the value as an identity column.
            // PropertySaveBehavior.Throw makes EF reject any change to ID after the row is saved.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AdresseID is a non-nullable int, which matches the required foreign key in
            // CreateForeignKey1. Its sentinel of 0 marks the unset default value.
            var adresseID = runtimeEntityType.AddProperty(
                "AdresseID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("AdresseID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<AdresseID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None means the database never generates this column; the application must supply it.
            adresseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var feld = runtimeEntityType.AddProperty(
                "Feld",
                typeof(Raldero.Enums.KommunikationFeldType),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("Feld", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<Feld>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is given as the provider value 0, meaning the value stored in the
            // database, and is converted back to the enum. This gives Feld an unset marker even
            // though the enum is mapped through a converter.
            feld.SetSentinelFromProviderValue(0);
            feld.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nullable type and nullable: true make the firm link optional, so a null FirmaID
            // means the row belongs to no firm.
            var firmaID = runtimeEntityType.AddProperty(
                "FirmaID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("FirmaID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<FirmaID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            firmaID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 is the model's size limit for the phone-number column, and the SQL
            // Server provider uses it for the column type.
            var nummer = runtimeEntityType.AddProperty(
                "Nummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("Nummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<Nummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            nummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PersonID is optional in the same way as FirmaID, so a row can exist with only
            // AdresseID set.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds ID alone, so two rows are the same entity only when their IDs match.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own single-column index, which speeds up lookups
            // from the principal side. These three indexes account for unnamedIndexCount 3.
            var index = runtimeEntityType.AddIndex(
                new[] { adresseID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { firmaID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { personID });

            // Foreign keys are not created here because the principal entity types may not exist
            // yet.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AdresseID to the address principal's ID key. Because the link is required and uses
        /// Cascade, deleting an address also deletes its phone-index rows. FindKey only succeeds if
        /// the principal already has a key made of exactly its ID property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AdresseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference navigation: with onDependent true, Adresse on each row
            // points to its single AdressenBase.
            var adresse = declaringEntityType.AddNavigation("Adresse",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.AdressenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("Adresse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<Adresse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection navigation on AdressenBase. EF fills it as a List of the rows
            // whose AdresseID matches that address.
            var telefonIndex = principalEntityType.AddNavigation("TelefonIndex",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AdressenTelefonIndex>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenBase).GetProperty("TelefonIndex", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenBase).GetField("<TelefonIndex>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Leaves deleteBehavior and required at their defaults. Since FirmaID is nullable, the
        /// relation is optional rather than required like the address link.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmaID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Reference navigation from a row to its FirmenBase. It stays unset when FirmaID is
            // null.
            var firma = declaringEntityType.AddNavigation("Firma",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("Firma", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<Firma>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on FirmenBase that gathers every row pointing to that firm.
            var telefonIndexFirma = principalEntityType.AddNavigation("TelefonIndexFirma",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AdressenTelefonIndex>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetProperty("TelefonIndexFirma", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetField("<TelefonIndexFirma>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey2, but with PersonID and the person principal. This is
        /// the third foreign key counted in Create.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Reference navigation from a row to its PersonenBase, resolved through PersonID.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenTelefonIndex).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on PersonenBase that holds the rows pointing to that person.
            var telefonIndexPerson = principalEntityType.AddNavigation("TelefonIndexPerson",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AdressenTelefonIndex>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("TelefonIndexPerson", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<TelefonIndexPerson>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Relational mapping that the SQL Server provider reads when it builds SQL for this
        /// entity. It must run on the same object that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema leave the entity mapped
            // to the table alone.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // With the schema above, queries and updates target QBASE.AdressenTelefonIndex.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AdressenTelefonIndex");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes the SQL Server provider read the generated ID after inserts without an
            // OUTPUT clause on its statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
