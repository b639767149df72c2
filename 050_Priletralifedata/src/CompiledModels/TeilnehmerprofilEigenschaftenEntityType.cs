/*
 * Describes to Entity Framework Core, at runtime, how TeilnehmerprofilEigenschaften maps to a SQL
 * Server table, so the model is not built by reflection over conventions. Create registers the
 * entity type with its four properties, primary key and one index. CreateForeignKey1 then links it
 * to the Teilnehmerprofil entity type and adds the navigations on both sides. CreateAnnotations
 * attaches the table and schema. Create has to run first, because CreateForeignKey1 looks up the
 * properties and the key that it added.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Numerics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Priletra.life.data.EntityClasses;
namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class TeilnehmerprofilEigenschaftenEntityType
    {
        /// <summary>
        /// Returns the new entity type. Its relationship and its table annotations are attached
        /// later, by the other two methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match the four properties, one key, one index and one foreign key added
            // to this type. They also match its single navigation, Teilnehmerprofil; the
            // Softskills collection is added to the principal type instead.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerprofilEigenschaften",
                typeof(TeilnehmerprofilEigenschaften),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The ID is filled by the database on insert. An entity whose ID is still the sentinel
            // 0 is treated as new. Changing ID after it has been saved throws.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(TeilnehmerprofilEigenschaften).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerprofilEigenschaften).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The identity column strategy means SQL Server generates the key value, not EF Core.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Gruppe is an ordinary int column that is never generated. A value of 0 is stored as
            // given.
            var gruppe = runtimeEntityType.AddProperty(
                "Gruppe",
                typeof(int),
                propertyInfo: typeof(TeilnehmerprofilEigenschaften).GetProperty("Gruppe", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerprofilEigenschaften).GetField("<Gruppe>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            gruppe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The string length limit of 100 is checked against the column definition. No sentinel
            // is set, so null is the unset value.
            var teilkompetenz = runtimeEntityType.AddProperty(
                "Teilkompetenz",
                typeof(string),
                propertyInfo: typeof(TeilnehmerprofilEigenschaften).GetProperty("Teilkompetenz", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerprofilEigenschaften).GetField("<Teilkompetenz>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 100,
                valueGenerated: ValueGenerated.Never);
            teilkompetenz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign key column. It is looked up by name in CreateForeignKey1, so
            // that name must stay in sync with the string used there.
            var teilnehmerprofilTeilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnehmerprofilTeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(TeilnehmerprofilEigenschaften).GetProperty("TeilnehmerprofilTeilnahmeverlaufID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerprofilEigenschaften).GetField("<TeilnehmerprofilTeilnahmeverlaufID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            teilnehmerprofilTeilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is on ID alone and becomes the primary key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This index on the foreign key column supports joins and the cascade delete from the
            // principal.
            var index = runtimeEntityType.AddIndex(
                new[] { teilnehmerprofilTeilnahmeverlaufID });

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal must already have a key on TeilnahmeverlaufID, otherwise FindKey returns
        /// nothing for this foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required plus Cascade means every row needs a parent. Deleting a Teilnehmerprofil
            // also deletes its rows here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerprofilTeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnahmeverlaufID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This is the reference navigation on the dependent side, set through the
            // auto-property backing field.
            var teilnehmerprofil = declaringEntityType.AddNavigation("Teilnehmerprofil",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnehmerprofil),
                propertyInfo: typeof(TeilnehmerprofilEigenschaften).GetProperty("Teilnehmerprofil", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerprofilEigenschaften).GetField("<Teilnehmerprofil>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // This is the inverse collection on Teilnehmerprofil. Loading Softskills fills it with
            // the TeilnehmerprofilEigenschaften rows whose foreign key points to that profile.
            var softskills = principalEntityType.AddNavigation("Softskills",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<TeilnehmerprofilEigenschaften>),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Softskills", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Softskills>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to the table TeilnehmerprofilEigenschaften in schema EMAW.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries mean the type is mapped only to the
            // table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerprofilEigenschaften");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges reads back generated values such as the identity ID without
            // using an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
