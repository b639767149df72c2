/*
 * Builds the EF Core runtime metadata for NameType as an owned part of FirmenBase, stored in the
 * same FirmenBase table in schema QBASE. Create registers a key property FirmenBaseID and four
 * name strings, each mapped to a column with a "Name" prefix. CreateForeignKey1 then ties
 * FirmenBaseID to the owner's ID and adds the FirmenBase.Name navigation. CreateAnnotations sets
 * the table mapping. CreateForeignKey1 looks up FirmenBaseID by name, so it depends on Create
 * having run for the declaring type first.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class NameTypeEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The "#" name combined with sharedClrType lets the NameType CLR type stay distinct
            // from other uses of NameType. This entry is the one reached through FirmenBase.Name.
            // The counts of 5 properties, 1 foreign key and 1 key match what the method adds
            // below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FirmenBase.Name#NameType",
                typeof(NameType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 5,
                foreignKeyCount: 1,
                keyCount: 1);

            // FirmenBaseID is given no propertyInfo or fieldInfo, so it is a shadow property that
            // exists only in metadata. A sentinel of 0 means 0 counts as "not set", and
            // afterSaveBehavior Throw makes changing the value after it is saved an error.
            var fIRMENBaseID = runtimeEntityType.AddProperty(
                "FirmenBaseID",
                typeof(int),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // No SQL Server identity generation is used here, because the value comes from the
            // owning FirmenBase's key.
            fIRMENBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EF reads and writes Anrede through the _anrede field, with the property found by
            // reflection. The value is nullable and limited to 50 characters.
            var anrede = runtimeEntityType.AddProperty(
                "Anrede",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Anrede", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(NameType).GetField("_anrede", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 50);
            // The prefixed column name keeps this value apart from FirmenBase's own columns, since
            // both share one table.
            anrede.AddAnnotation("Relational:ColumnName", "NameAnrede");
            anrede.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nachname follows the same pattern through _nachname and allows up to 100 characters.
            var nachname = runtimeEntityType.AddProperty(
                "Nachname",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Nachname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(NameType).GetField("_nachname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 100);
            nachname.AddAnnotation("Relational:ColumnName", "NameNachname");
            nachname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var titel = runtimeEntityType.AddProperty(
                "Titel",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(NameType).GetField("_titel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 50);
            titel.AddAnnotation("Relational:ColumnName", "NameTitel");
            titel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Vorname follows the same pattern through _vorname and allows up to 100 characters.
            var vorname = runtimeEntityType.AddProperty(
                "Vorname",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Vorname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(NameType).GetField("_vorname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 100);
            vorname.AddAnnotation("Relational:ColumnName", "NameVorname");
            vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key on FirmenBaseID alone allows at most one name row per FirmenBase, which
            // matches the unique foreign key.
            var key = runtimeEntityType.AddKey(
                new[] { fIRMENBaseID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Together, unique, required, requiredDependent and ownership make this a mandatory
            // one-to-one owned relationship. Cascade delete removes the name whenever its
            // FirmenBase is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmenBaseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // onDependent is false, so the navigation is placed on FirmenBase. PreferField makes
            // EF use the auto-property backing field, and eagerLoaded loads the name with its
            // owner in every query.
            var name = principalEntityType.AddNavigation("Name",
                runtimeForeignKey,
                onDependent: false,
                typeof(NameType),
                propertyInfo: typeof(FirmenBase).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(FirmenBase).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: true,
                lazyLoadingEnabled: true
            );

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the type mapped only to the
            // FirmenBase table in schema QBASE.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FirmenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
