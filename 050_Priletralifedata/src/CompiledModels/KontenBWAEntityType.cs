/*
 * Describes the KontenBWA entity to the Entity Framework Core runtime model, so the context can
 * use a prebuilt model rather than building one from conventions. Create registers three scalar
 * properties, the TechDaten complex property, the primary key on ID and an index on
 * WirtschaftsjahreID. CreateForeignKey1 links WirtschaftsjahreID to the ID key of Wirtschaftsjahre
 * and adds navigations on both sides. CreateAnnotations maps the entity to table KontenBWA in
 * schema QCASH. CreateForeignKey1 can only run after Create has run for both entity types. Each
 * member is bound by reflection to a property and field by name, so renames in the entity classes
 * must be repeated here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marked as an EF Core internal API; it holds only static methods that the model-building code
    /// calls, and keeps no state of its own.
    /// </summary>
    [EntityFrameworkInternal]
    public class KontenBWAEntityType
    {
        /// <summary>
        /// Adds the entity type to model and returns it so the caller can pass it on to
        /// CreateForeignKey1 and CreateAnnotations; baseEntityType stays null when KontenBWA has no
        /// mapped base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's member collections up front. propertyCount 3 matches the
            // ID, Bezeichnung and WirtschaftsjahreID properties added below, and
            // complexPropertyCount 1 matches TechDaten. The name string is the entity's full CLR
            // type name, under which the model stores it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.KontenBWA",
                typeof(KontenBWA),
                baseEntityType,
                propertyCount: 3,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is bound to the public property and to the hidden field C# creates for an
            // auto-property, so EF can set it without calling the setter. With
            // ValueGenerated.OnAdd and sentinel 0, a new KontenBWA whose ID is still 0 is inserted
            // without an ID and takes the value the database generates. afterSaveBehavior Throw
            // makes SaveChanges fail if ID was changed on an entity that is already saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(KontenBWA).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(KontenBWA).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that the column is an IDENTITY column,
            // which is where the generated ID values come from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Bezeichnung is limited to 500 characters, which the relational mapping uses as the
            // column length, such as nvarchar(500) on SQL Server.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(KontenBWA).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(KontenBWA).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 500);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WirtschaftsjahreID is the foreign key column used in CreateForeignKey1. Unlike ID it
            // has no value generation, so the sentinel 0 only marks the CLR default. The caller
            // must set a real Wirtschaftsjahre ID, or attach the navigation so EF fills it in,
            // before saving.
            var wirtschaftsjahreID = runtimeEntityType.AddProperty(
                "WirtschaftsjahreID",
                typeof(int),
                propertyInfo: typeof(KontenBWA).GetProperty("WirtschaftsjahreID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(KontenBWA).GetField("<WirtschaftsjahreID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            wirtschaftsjahreID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TechDaten is stored in the KontenBWA row itself. Its members become columns of that
            // table with a TechDaten prefix, as set up in TechDatenComplexProperty.Create.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key is added first and then marked primary. Foreign keys from other entities
            // resolve this key object through FindKey, as CreateForeignKey1 does with the key on
            // Wirtschaftsjahre.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on WirtschaftsjahreID, which lookups of all KontenBWA rows of one
            // Wirtschaftsjahre can use, for example when loading the BWA collection.
            var index = runtimeEntityType.AddIndex(
                new[] { wirtschaftsjahreID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the required relationship from KontenBWA, the dependent, to Wirtschaftsjahre, the
        /// principal, and returns the foreign key. Both entity types must already be in the model:
        /// this type needs WirtschaftsjahreID, and the principal needs a key on ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // deleteBehavior Cascade means deleting a Wirtschaftsjahre also deletes its KontenBWA
            // rows. required true means each KontenBWA must point to an existing Wirtschaftsjahre.
            // The lookups find the property and key by name, so these names must match the ones
            // registered in both Create methods.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WirtschaftsjahreID")! }, 
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, 
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The dependent-side navigation: KontenBWA.Wirtschaftsjahre is a single reference to
            // the related Wirtschaftsjahre, bound to its auto-property field.
            var wirtschaftsjahre = declaringEntityType.AddNavigation("Wirtschaftsjahre",
                runtimeForeignKey,
                onDependent: true,
                typeof(Wirtschaftsjahre),
                propertyInfo: typeof(KontenBWA).GetProperty("Wirtschaftsjahre", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(KontenBWA).GetField("<Wirtschaftsjahre>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The principal-side navigation: Wirtschaftsjahre.BWA is a List<KontenBWA> holding
            // each KontenBWA whose WirtschaftsjahreID equals that Wirtschaftsjahre's ID. Both
            // navigations share one foreign key, so when tracked entities are fixed up, a change
            // on one side is reflected on the other.
            var bWA = principalEntityType.AddNavigation("BWA",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<KontenBWA>),
                propertyInfo: typeof(Wirtschaftsjahre).GetProperty("BWA", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Wirtschaftsjahre).GetField("<BWA>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity. It reads nothing from other members, so it
        /// can run at any point after Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema annotations record that the
            // entity maps to none of these, which leaves the table below as its only store object.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together place the entity in QCASH.KontenBWA. The complex type
            // repeats the same pair so that its columns land in that table too.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "KontenBWA");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, the SQL Server provider reads back the generated ID without
            // an OUTPUT clause on the save statement. That approach also works on tables with
            // triggers, where a plain OUTPUT clause is rejected.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the setup of the TechDaten complex property, whose values live in the KontenBWA
        /// row rather than in a table of their own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType, registers its twelve properties on the complex
            /// type, and returns the complex property. Create calls it with the KontenBWA entity
            /// type.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name string ties this complex type to KontenBWA.TechDaten. propertyCount 12
                // matches the twelve AddProperty calls below, and complexPropertyCount 0 means
                // TechDatenType nests no further complex property here.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.KontenBWA.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(KontenBWA).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(KontenBWA).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Members are added to the complex type, not to the entity, so each one is reached
                // through KontenBWA.TechDaten.
                var techDatenComplexType = techDaten.ComplexType;

                // Unlike the entity's own properties, each TechDatenType member is bound to a
                // named private field such as _archiviert, and a renamed field is no longer found
                // by GetField. Each member also gets a ColumnName with a TechDaten prefix, so
                // Archiviert becomes column TechDatenArchiviert. Archiviert is a non-nullable bool
                // whose sentinel is false.
                var techDatenArchiviert = techDatenComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                        propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                techDatenArchiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                techDatenArchiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum, GeaendertDatum and GeloeschtDatum are nullable DateTime?
                // columns with sentinel null. Unlike ErstelltDatum, they may be left empty.
                var techDatenArchiviertDatum = techDatenComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                        propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                techDatenArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                techDatenArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // All four user columns are limited to 4 characters. ArchiviertUser, GeaendertUser
                // and GeloeschtUser allow NULL.
                var techDatenArchiviertUser = techDatenComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                techDatenArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                techDatenArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is required, and its sentinel equals DateTime.MinValue, the
                // default of DateTime. Because valueGenerated is Never, that default is stored as
                // is when the caller leaves the field unset.
                var techDatenErstelltDatum = techDatenComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                        propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
                techDatenErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                techDatenErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only user column declared non-nullable, so it maps to a
                // column that does not allow NULL. Its 4-character limit matches the other user
                // columns.
                var techDatenErstelltUser = techDatenComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: false,
                    sentinel: null);
                techDatenErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                techDatenErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeaendertDatum = techDatenComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                techDatenGeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                techDatenGeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeaendertUser = techDatenComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                techDatenGeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                techDatenGeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht mirrors Archiviert: a non-nullable bool with sentinel false and no
                // value generation.
                var techDatenGeloescht = techDatenComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                        propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                techDatenGeloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                techDatenGeloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeloeschtDatum = techDatenComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                techDatenGeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                techDatenGeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeloeschtUser = techDatenComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                techDatenGeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                techDatenGeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string of at most 50 characters, longer than the
                // 4-character user columns.
                var techDatenV5DbName = techDatenComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                        propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    sentinel: null);
                techDatenV5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                techDatenV5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int? with valueGenerated Never, so the database does not
                // supply it and it stays NULL unless set.
                var techDatenV5ID = techDatenComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                        propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    sentinel: null);
                techDatenV5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                techDatenV5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's mapping on the complex type, so its
                // columns resolve to the same QCASH.KontenBWA table and to no function, query or
                // view. A change to the entity's schema or table name in CreateAnnotations needs
                // the same change here.
                techDatenComplexType.AddAnnotation("Relational:FunctionName", null);
                techDatenComplexType.AddAnnotation("Relational:Schema", "QCASH");
                techDatenComplexType.AddAnnotation("Relational:SqlQuery", null);
                techDatenComplexType.AddAnnotation("Relational:TableName", "KontenBWA");
                techDatenComplexType.AddAnnotation("Relational:ViewName", null);
                techDatenComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value, because AddComplexProperty has already
                // attached the complex property to the entity type.
                return techDaten;
            }
        }
    }
}
