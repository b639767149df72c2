/*
 * Builds the Entity Framework Core runtime metadata for the FristenregelZuordnung entity: its
 * scalar columns, an embedded TechDaten complex type, its primary key, an index and its link to
 * Fristenregel. Create registers the entity type and must run first, because CreateForeignKey1
 * looks up the FristenregelID property this method adds and the principal's ID key.
 * CreateAnnotations maps the type to table FristenregelZuordnungen in schema QBASE, and the nested
 * TechDatenComplexProperty adds twelve audit columns to that same table. The model can then
 * materialise and save rows without building its configuration from conventions at startup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class FristenregelZuordnungEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it so that callers can later attach the
        /// foreign key and annotations. baseEntityType is passed straight through, and null leaves
        /// the type without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts let the runtime type size its collections ahead of time. They match what
            // this method adds: five scalar properties, one complex property, one unnamed index
            // and one key. The single foreign key is added later by CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FristenregelZuordnung",
                typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung),
                baseEntityType,
                propertyCount: 5,
                complexPropertyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The database fills ID on insert. Sentinel 0 tells EF Core that an ID of 0 means "not
            // set yet", so such an entity is inserted without an ID and gets one back.
            // PropertySaveBehavior.Throw makes a change to ID on an already saved entity raise an
            // error instead of being written.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column. Every other property states None, so the
            // store generates no other values through an identity strategy.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Eigenschaften is an optional string with no maxLength, so EF Core places no length
            // limit on it.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EntityID is required and the application must set it, since it has no value
            // generation. A value of 0 is still written as given, because the sentinel only
            // matters for generated properties.
            var entityID = runtimeEntityType.AddProperty(
                "EntityID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetProperty("EntityID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetField("<EntityID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            entityID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FristenregelID carries the foreign-key value that CreateForeignKey1 finds by this
            // exact name. Renaming it here without changing that lookup would leave the foreign
            // key without its property.
            var fristenregelID = runtimeEntityType.AddProperty(
                "FristenregelID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetProperty("FristenregelID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetField("<FristenregelID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            fristenregelID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typ is stored through the enum's value converter rather than as a raw int.
            var typ = runtimeEntityType.AddProperty(
                "Typ",
                typeof(FristenregelZuordnungTypen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetProperty("Typ", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetField("<Typ>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is set as the provider value 0. EF Core converts it back to the
            // matching enum value, so no enum member has to be named here.
            typ.SetSentinelFromProviderValue(0);
            typ.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The TechDaten columns must be added before the key and index, while the entity type
            // is still being built, so that they become part of this table's column set.
            Priletra.life.data.CompiledModels.FristenregelZuordnungEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is the single ID column. CreateForeignKey1 on the principal side
            // relies on the same pattern when it calls FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This is a non-unique, unnamed index on FristenregelID, so many assignments may point
            // to the same Fristenregel. It supports the lookups the foreign key needs.
            var index = runtimeEntityType.AddIndex(
                new[] { fristenregelID },
                name: null,
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links each FristenregelZuordnung to its Fristenregel through FristenregelID and returns
        /// the new foreign key. Both entity types must already have been created, because the
        /// property and the principal key are found by name here.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because required is true, every assignment needs an existing Fristenregel. Because
            // unique is false, one Fristenregel can own many assignments. Cascade delete means
            // that deleting a Fristenregel also deletes the assignments EF Core tracks for it, and
            // the database schema is expected to do the same.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FristenregelID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The collection navigation lives only on the principal, as Fristenregel.Zuordnungen
            // of type List. onDependent false marks it as the principal side, and no navigation
            // back to Fristenregel is added on the dependent.
            var zuordnungen = principalEntityType.AddNavigation("Zuordnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.FristenregelZuordnung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Fristenregel).GetProperty("Zuordnungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Fristenregel).GetField("<Zuordnungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Called after Create on the returned type. It sets the relational mapping: a plain table,
        /// with no function, SQL query or view behind it.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name here must match the ones repeated on the TechDaten complex
            // type, because both describe the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FristenregelZuordnungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause switched off, SaveChanges reads back the generated ID and
            // default values for this table another way instead of through OUTPUT.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Describes the TechDaten value object that is stored inline in the owning row, with one
        /// column per property and no table of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the TechDaten complex property to the given entity type and fills its complex
            /// type. It returns the property, although Create ignores that return value.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the unique name of the complex type inside the model. It
                // combines the owning entity, the property and the CLR type, so that the same
                // TechDatenType used on other entities stays separate. propertyCount 12 matches
                // the properties added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.FristenregelZuordnung.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.FristenregelZuordnung).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // All column definitions go onto this nested complex type, not onto the entity
                // type.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Archiviert is treated as generated on add, with sentinel false. An entity that
                // is inserted with false leaves the column out of the INSERT, so the database
                // default false applies.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    sentinel: false);
                // Every TechDaten column is renamed with a TechDaten prefix so that it cannot
                // clash with the entity's own column names in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("Relational:DefaultValue", false);
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The archive date is nullable and has no default, so it stays NULL until code
                // sets it.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns are limited to four characters. Longer values fail at the
                // database or with validation rather than being stored.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The sentinel DateTime.MinValue means "not set". For example, a new entity whose
                // ErstelltDatum is still at its default value is inserted without the column, and
                // the server fills it.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                // The default is an SQL expression, so the time is taken from the database server
                // clock, not from the application.
                erstelltDatum.AddAnnotation("Relational:DefaultValueSql", "GETDATE()");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required, generated on add and has no explicit sentinel, so null
                // means not set. A new row left at null gets the database default "SYS" instead of
                // failing the not-null column.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                // A plain default value, unlike the SQL expression used for ErstelltDatum, so it
                // is written into the column definition as a constant.
                erstelltUser.AddAnnotation("Relational:DefaultValue", "SYS");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser have no defaults. They stay NULL until the
                // application sets them on update.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht follows the same pattern as Archiviert: sentinel false and a database
                // default of false. An inserted row therefore reads back as not deleted unless the
                // flag is set to true.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("Relational:DefaultValue", false);
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to fifty characters and is nullable, so rows without this
                // information store NULL.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is nullable, so it needs no sentinel.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the owning entity's table mapping so that the complex
                // type's columns resolve to the same QBASE.FristenregelZuordnungen table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "FristenregelZuordnungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
