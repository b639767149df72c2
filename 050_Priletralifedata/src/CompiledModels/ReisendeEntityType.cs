/*
 * Builds the Entity Framework Core runtime metadata for the Reisende entity: six scalar
 * properties, a TechDaten complex property whose twelve members become prefixed columns in the
 * same table, an identity primary key, two indexes and two required foreign keys with their
 * navigations. Create has to run before the foreign-key methods, because those look up PersonID
 * and ReiseId on this type by name. They also need the principal entity types already built with
 * their keys. CreateAnnotations then maps the entity to table Reisende in schema QBASE. The counts
 * given to AddEntityType and AddComplexProperty match what the methods below add.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and keeps no state of its own. Every result is attached to
    /// the RuntimeModel or RuntimeEntityType it is given.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ReisendeEntityType
    {
        /// <summary>
        /// Registers the type under its full CLR name, with an optional base type, and returns it
        /// so the caller can pass it to the foreign-key methods. The counts check out against the
        /// body: Id, Bemerkungen, Eigenschaften, PersonID, Personenname and ReiseId make six
        /// properties. The Person and Reise navigations make two, and there are two indexes and one
        /// key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Reisende",
                typeof(global::Priletra.life.data.EntityClasses.Reisende),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ValueGenerated.OnAdd with sentinel 0 means an Id still at 0 counts as unset, so EF
            // leaves it out of the INSERT and reads back the store value. A new traveller with Id
            // 0 comes back with its identity value after SaveChanges. PropertySaveBehavior.Throw
            // makes SaveChanges throw if a saved row's Id is changed.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<Id>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks Id as a SQL Server IDENTITY column, so the database assigns the number.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable and given no maxLength, so the length of the text is not limited here.
            var Bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<Bemerkungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            // None means the provider generates no value for this column; the same holds for every
            // later annotation with this value.
            Bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<Eigenschaften>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            Eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign-key column for the person link; CreateForeignKey1 finds it by the exact name
            // "PersonID", so the two names must change together. Sentinel 0 is the unset value of
            // this non-nullable int.
            var PersonID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<PersonID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            PersonID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not declared nullable, so a value is required, limited to 255 characters.
            var Personenname = runtimeEntityType.AddProperty(
                "Personenname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("Personenname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<Personenname>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                maxLength: 255);
            Personenname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign-key column for the trip link; CreateForeignKey2 finds it by the exact name
            // "ReiseId".
            var ReiseId = runtimeEntityType.AddProperty(
                "ReiseId",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("ReiseId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<ReiseId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            ReiseId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property. Its members become columns of this same table
            // rather than a related entity.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column key on Id, made the primary key. The property order in the array is
            // the key's column order.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index on PersonID. Together with the ReiseId index it makes the
            // two counted in unnamedIndexCount.
            var index = runtimeEntityType.AddIndex(
                new[] { PersonID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { ReiseId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Connects PersonID to the key of the principal type, whose navigation type is
        /// PersonenBase. Note that the principal's property is named "ID" in capitals, while the
        /// trip link uses "Id". required: true means each traveller must point to an existing
        /// person. ClientSetNull asks EF to clear the key of tracked dependents instead of deleting
        /// them when the principal is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey match names exactly. The ! operators only silence nullable
            // warnings and add no runtime check.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! }, 
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, 
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Single reference on the dependent side (onDependent: true), stored in the Person
            // auto-property's backing field.
            var Person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<Person>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Inverse collection on PersonenBase, typed List<Reisende>. eagerLoaded: true makes
            // queries for persons load their travellers automatically, as AutoInclude does.
            var Reisende = principalEntityType.AddNavigation("Reisende",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Reisende>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Reisende", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<Reisende>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Returned so the caller can keep working with the new foreign key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links each traveller row to a trip. This link is required, like the person
        /// link.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same shape as the person link: ReiseId points to the principal's "Id" key, with the
            // same delete behaviour and requirement.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ReiseId")! }, 
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!, 
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Reference from a traveller to its trip, typed Reisen, on the dependent side.
            var Reise = declaringEntityType.AddNavigation("Reise",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Reisen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("Reise", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<Reise>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Inverse collection on Reisen, also eager-loaded, so loading a trip brings its
            // travellers with it. The local name repeats the navigation name and is not read
            // again.
            var Reisende = principalEntityType.AddNavigation("Reisende",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Reisende>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisen).GetProperty("Reisende", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisen).GetField("<Reisende>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table Reisende in schema QBASE. The null function, SQL query and view
        /// entries mean it is mapped only to that table. With UseSqlOutputClause false, the SQL
        /// Server provider does not use an OUTPUT clause to read back the generated Id and other
        /// store values on save.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Reisende");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the builder for the TechDaten complex property, kept apart from the entity's
        /// scalar properties.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// The name "Reisende.TechDaten#TechDatenType" identifies this particular use of
            /// TechDatenType on Reisende. The twelve properties added below are Archiviert,
            /// ArchiviertDatum, ArchiviertUser, ErstelltDatum, ErstelltUser, GeaendertDatum,
            /// GeaendertUser, Geloescht, GeloeschtDatum, GeloeschtUser, V5DbName and V5ID.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var tech_Daten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Reisende.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Reisende).GetField("<TechDaten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Every member below is added to this complex type. Each one uses a named private
                // field such as _archiviert instead of an auto-property backing field, so EF reads
                // and writes those fields directly.
                var complexType = tech_Daten.ComplexType;

                // Non-nullable flag, with sentinel false as its unset value.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Each member gets an explicit column name with the prefix "TechDaten", which
                // keeps the columns from clashing with the entity's own columns in the shared
                // table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date. A null value is stored as a database NULL.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, and at most 4 characters. GeaendertUser and GeloeschtUser have the
                // same limit.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable creation date. Its sentinel is default(DateTime) with unspecified
                // kind, which marks the value as not yet set.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns this one is not declared nullable, so a value is
                // required, still at most 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable change date, mapped like ArchiviertDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Second non-nullable flag of the complex type, with sentinel false.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date belonging to the Geloescht flag, mapped to its own prefixed
                // column.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string of at most 50 characters, the widest text member of the complex
                // type.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int with no sentinel given, so null serves as its unset value.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the owning entity's table, schema and null view and query settings on
                // the complex type, so its columns resolve to table Reisende in QBASE. These
                // values are kept the same as in CreateAnnotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Reisende");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Create ignores the result because the property is
                // already attached to the entity type.
                return tech_Daten;
            }
        }
    }
}
