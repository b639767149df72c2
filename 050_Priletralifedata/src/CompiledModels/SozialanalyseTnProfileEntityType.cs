/*
 * Builds the runtime Entity Framework Core metadata for the SozialanalyseTnProfile link entity.
 * Create registers the entity with four scalar properties and two indexes. CreateForeignKey2 and
 * CreateForeignKey3 tie ProfilID and TeilnahmeverlaufID to the ID keys of Sozialanalyseprofile and
 * Teilnahmeverlauf, adding navigations on both ends. CreateAnnotations then maps the entity to its
 * table. The foreign key methods look up properties by name, so Create must already have run on
 * the declaring type, and each principal type must already have a key on ID.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods and keeps no state, so each call works only on the RuntimeModel or
    /// entity types passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class SozialanalyseTnProfileEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // With keyCount 0 and no AddKey call below, this method gives the type no primary key;
            // the discriminator value is registered together with the entity.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SozialanalyseTnProfile",
                typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                discriminatorValue: "SozialanalyseTnProfile",
                propertyCount: 4,
                navigationCount: 3,
                complexPropertyCount: 0,
                namedIndexCount: 0,
                keyCount: 0,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Art is filled by the application: the sentinel 0 is the CLR default, and
            // ValueGenerated.Never means a value of 0 is saved as it is rather than replaced by a
            // generated one.
            var Art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // None keeps SQL Server from treating this int column as IDENTITY; all four properties
            // here carry the same annotation, so no column of this table is store-generated.
            Art.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung is given no maxLength, so its column width falls back to the provider
            // default for strings.
            var Bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never);
            Bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ProfilID has to be added here because CreateForeignKey2 finds it by this exact name
            // to build its foreign key.
            var ProfilID = runtimeEntityType.AddProperty(
                "ProfilID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetProperty("ProfilID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetField("<ProfilID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            ProfilID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is likewise looked up by name in CreateForeignKey3, so a rename
            // here must also change that string.
            var TeilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            TeilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is an unnamed, non-unique index on ProfilID; the array, not the variable name,
            // decides which column is indexed, and it covers the dependent column of
            // CreateForeignKey2.
            var TeilnahmeverlaufID1 = runtimeEntityType.AddIndex(
                new[] { ProfilID });

            // This index on TeilnahmeverlaufID covers the dependent column of CreateForeignKey3,
            // so lookups from a Teilnahmeverlauf to its link rows can use it.
            var TeilnahmeverlaufID2 = runtimeEntityType.AddIndex(
                new[] { TeilnahmeverlaufID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the declaring type's property named ID to the principal's ID key as a required
        /// relationship with cascade delete. Because unique is false, many dependents can share one
        /// principal, and no navigation is added on either side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                requiredDependent: true,
                unique: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps ProfilID to the principal's ID key. unique false allows many link rows per profile,
        /// and Cascade removes those rows when their profile is deleted. FindKey needs a key on the
        /// principal's ID property to already exist.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProfilID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: false,
                requiredDependent: true,
                unique: false);

            // Profil is the reference from the link entity to its Sozialanalyseprofile, and
            // onDependent true places it on the declaring side. The property and backing field are
            // found by reflection, so renaming either on the entity class makes these lookups
            // return nothing.
            var Profil = declaringEntityType.AddNavigation("Profil",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Sozialanalyseprofile),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetProperty("Profil", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetField("<Profil>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This inverse collection is read from the Sozialanalyseprofile CLR type, not from
            // this entity, and is typed as List<SozialanalyseTnProfile>, so one profile lists all
            // of its link rows.
            var SozialanalyseTnProfile = principalEntityType.AddNavigation("SozialanalyseTnProfile",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.SozialanalyseTnProfile>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Sozialanalyseprofile).GetProperty("SozialanalyseTnProfile", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Sozialanalyseprofile).GetField("<SozialanalyseTnProfile>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Has the same shape as CreateForeignKey2, but for TeilnahmeverlaufID: deleting a
            // Teilnahmeverlauf cascades to its link rows, and unique false allows several rows per
            // Teilnahmeverlauf.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: false,
                requiredDependent: true,
                unique: false);

            // Adds the reference to the single Teilnahmeverlauf of a link row, with the
            // auto-property backing field named so the field can be set directly.
            var Teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.SozialanalyseTnProfile).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection on Teilnahmeverlauf is named Sozialanalyse but holds
            // SozialanalyseTnProfile items; this string must match that property name for both
            // reflection calls to find it.
            var Sozialanalyse = principalEntityType.AddNavigation("Sozialanalyse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.SozialanalyseTnProfile>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Sozialanalyse", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Sozialanalyse>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to table ZALLELIO.SozialanalyseTnProfile rather than a view, function or raw
        /// SQL query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SozialanalyseTnProfile");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, saves to this table do not use the SQL OUTPUT clause, which SQL Server
            // rejects on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
