/*
 * Describes to Entity Framework Core's runtime model how GeldtransferlistenProfile maps to the SQL
 * Server table GeldtransferlistenProfile in schema QCASH. That mapping covers six scalar
 * properties, one embedded TechDaten value stored in the same row, a primary key on ID, an index
 * on MandantID and an optional link to Mandanten. Create builds the entity type and calls
 * TechDatenComplexProperty.Create for the embedded value. CreateForeignKey1 then adds the
 * MandantID foreign key and a navigation on each side, and CreateAnnotations sets the table
 * mapping. CreateForeignKey1 finds its properties and keys by name, so it only works after Create
 * has run on this type and on Mandanten.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Only static builders are declared here; none keeps state, so each method works solely on the
    /// model objects passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class GeldtransferlistenProfileEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and adds its scalar properties, complex property,
        /// key and index, in that order; the key and index look up properties that must already
        /// exist. A null baseEntityType makes this a root type with no inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts describe how many members of each kind the type is meant to hold;
            // propertyCount 6 matches the six AddProperty calls below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.GeldtransferlistenProfile",
                typeof(GeldtransferlistenProfile),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With OnAdd and sentinel 0, an entity added while ID is still 0 counts as having no
            // key value, so the database supplies one. A non-zero ID is sent as given. Throw makes
            // any change to ID on an already saved entity fail when changes are saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenProfile).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server identity column; this is where the generated key values
            // come from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PreferField makes EF Core read and write the compiler-created backing field of the
            // auto-property directly, so any logic later added to the property's getter or setter
            // is skipped when rows are loaded.
            var art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenProfile).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // None tells the SQL Server provider that Art gets no generated value; whatever the
            // entity holds is written.
            art.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Has no nullable flag, so Bezeichnung is required. maxLength 200 bounds the column,
            // so values longer than 200 characters do not fit.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenProfile).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 200);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable and given no maxLength, so Eigenschaften may be missing and no length limit
            // is set here.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenProfile).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain bool with sentinel false, so false is also the value an unset entity
            // carries.
            var istEinnahme = runtimeEntityType.AddProperty(
                "IstEinnahme",
                typeof(bool),
                propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("IstEinnahme", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenProfile).GetField("<IstEinnahme>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istEinnahme.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int that serves as the foreign key to Mandanten in CreateForeignKey1. Null
            // means the profile is linked to no Mandanten row, which makes the relationship
            // optional.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenProfile).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property with its twelve inner properties. It runs inside
            // Create so the entity type is complete before keys, foreign keys or annotations are
            // attached.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone. It is what CreateForeignKey1 on other types
            // would find when this type acts as principal.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
            // The index is on MandantID alone and is added without a unique flag. Many profiles
            // can therefore share one MandantID, e.g. five profiles with MandantID 3 all go into
            // the same index entry range.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity (the dependent) to Mandanten (the principal) and adds a navigation on
        /// each side. The returned foreign key is what both navigations share, so setting one side
        /// lets EF Core fix up the other.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty("MandantID") returns the property added in Create. FindKey needs a key
            // on the principal made of its ID property alone, so the principal's key must already
            // be registered.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // onDependent true places this reference navigation on GeldtransferlistenProfile,
            // pointing to the single Mandanten row whose ID equals MandantID.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(GeldtransferlistenProfile).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The inverse navigation is a List of profiles on Mandanten. onDependent false puts it
            // on the principal side, and its property and backing field are read from Mandanten,
            // not from this type.
            var geldtransferlistenProfile = principalEntityType.AddNavigation("GeldtransferlistenProfile",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<GeldtransferlistenProfile>),
                propertyInfo: typeof(Mandanten).GetProperty("GeldtransferlistenProfile", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<GeldtransferlistenProfile>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Returned so the caller can keep the foreign key with the rest of the model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets relational annotations on the entity type after it is built. Function name, SQL
        /// query, view name and view schema are all null, so only the table mapping applies.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table and schema together place rows in QCASH.GeldtransferlistenProfile; the complex
            // type below repeats both values.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "GeldtransferlistenProfile");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider saves changes without an OUTPUT clause, so
            // values such as the identity ID are read back through a different statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property; its only caller shown is Create above.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType, then each of its properties with its own column
            /// name, then the complex type's table annotations, and returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Neither a collection nor nullable, so every profile carries exactly one
                // TechDatenType value. Its properties become columns of the same row rather than a
                // separate table. propertyCount 12 matches the twelve AddProperty calls that
                // follow.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.GeldtransferlistenProfile.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    collection: false,
                    nullable: false,
                    propertyInfo: typeof(GeldtransferlistenProfile).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(GeldtransferlistenProfile).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // Properties are added to this complex type, not to the entity type, and reach the
                // table only through the TechDaten property.
                var complexType = techDaten.ComplexType;

                // TechDatenType uses explicit private fields such as _archiviert, not
                // compiler-created backing fields. Renaming one of those fields in TechDatenType
                // means changing its GetField string here too.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // Each column name is TechDaten plus the property name, e.g. Archiviert becomes
                // TechDatenArchiviert, so two complex properties of this type on one table would
                // not collide.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, so a profile that was never archived can store no date at all.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // User values in this type are capped at 4 characters; ArchiviertUser may also be
                // null.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required date whose sentinel 0001-01-01 00:00 with Unspecified kind equals
                // default(DateTime). A newly created TechDatenType with no date set therefore
                // holds exactly the sentinel value.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the archived, changed and deleted user columns, ErstelltUser has no
                // nullable flag and is therefore required. It shares their 4-character limit.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, like the other Datum columns except ErstelltDatum, so it may stay
                // empty until the profile is changed.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool with sentinel false; its date and user columns below are nullable,
                // so they may stay empty while Geloescht is false.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date stored as TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable and capped at 4 characters, like ArchiviertUser and GeaendertUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string capped at 50 characters, the widest limit in this complex type.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int with no sentinel, stored as TechDatenV5ID.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the owner's schema and table name so the complex type's columns resolve
                // to the same table. If the owner's table or schema in CreateAnnotations changes,
                // these values must change with it.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "GeldtransferlistenProfile");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller in Create ignores this return value; the complex property is already
                // attached to declaringType.
                return techDaten;
            }
        }
    }
}
