/*
 * Describes, as a ready-built EF Core runtime model, how the ZeugnisseFaecher entity maps to SQL
 * Server: three scalar columns, an identity primary key and an embedded group of twelve
 * bookkeeping columns. Create registers the entity type on a RuntimeModel and adds ID, Bezeichnung
 * and Gruppierung. It then hands the same entity type to TechDatenComplexProperty.Create for the
 * TechDaten complex property, and finally makes ID the primary key. CreateAnnotations is a
 * separate step that attaches the table and schema mapping to the entity type that Create returns.
 * The complex type's columns carry the same schema and table annotations, so they share one table
 * with the entity's own columns.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the steps that build this entity's runtime metadata; it keeps no state of
    /// its own, and everything it builds lives on the RuntimeEntityType passed in or returned.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZeugnisseFaecherEntityType
    {
        /// <summary>
        /// Builds the type in a fixed order: scalar properties, then the complex property, then the
        /// key, because AddKey takes property objects that must already exist on the type.
        /// baseEntityType goes straight to AddEntityType; the default null registers
        /// ZeugnisseFaecher without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime type how many members of each kind it will hold. This
            // method adds three scalar properties, one complex property and one key, so adding or
            // removing one of those here means changing the matching count as well.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZeugnisseFaecher",
                typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher),
                baseEntityType,
                propertyCount: 3,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // ID is filled by the database on insert: with sentinel 0, an entity whose ID is still
            // 0 counts as having no key yet, so it is inserted and the generated value is read
            // back. afterSaveBehavior Throw makes a change to ID after the row is saved fail
            // instead of being written. The field lookup uses the auto-property backing field
            // name; if ID stops being an auto-property, GetField returns null.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks the column as a SQL Server IDENTITY column, which is where the OnAdd values
            // above come from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Bezeichnung has no nullable argument, unlike Gruppierung below, so it is a required
            // column. FieldDuringConstruction means values read from the database go straight into
            // the backing field, while other access goes through the property.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);
            // Strategy None keeps SQL Server from generating this column, so the value stored is
            // the one the entity carries.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable true lets Gruppierung hold NULL in the database, so null is a valid value
            // for it.
            var gruppierung = runtimeEntityType.AddProperty(
                "Gruppierung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetProperty("Gruppierung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetField("<Gruppierung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            gruppierung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten to this same entity type; its twelve members become extra columns of
            // the entity's own row rather than a separate table or a navigation.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone; the array takes key properties in order, and a
            // single element makes it a one-column key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only registers the key; SetPrimaryKey makes it the key that identifies each
            // ZeugnisseFaecher instance.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational mapping to the entity type that Create returned. Null for
        /// FunctionName, SqlQuery, ViewName and ViewSchema means the entity is not mapped to a
        /// function, a raw SQL query or a view, so the table named below is where it is read from
        /// and written to.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema and not in the default dbo schema. Queries and
            // migrations resolve to ZALLELIO.ZeugnisseFaecher.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZeugnisseFaecher");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, SQL Server saves do not use an OUTPUT clause to
            // return generated values such as ID; EF Core reads them back with a different form of
            // SQL instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property: a value object stored inline in the
        /// ZeugnisseFaecher row, not an entity with a key of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// declaringType has to be the ZeugnisseFaecher entity type, because every reflection
            /// lookup below is made against ZeugnisseFaecher or TechDatenType. Returns the complex
            /// property once its twelve members and table mapping are in place.
            /// </summary>
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // The string name identifies this complex type by owner, property and type, as
                // entity.property#type. nullable false makes the TechDaten value required on each
                // ZeugnisseFaecher; propertyCount 12 matches the twelve AddProperty calls below,
                // so adding a member means raising it.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.ZeugnisseFaecher.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.ZeugnisseFaecher).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    propertyCount: 12);

                // Members are added to the complex type, not to the entity type, so they belong to
                // TechDaten even though they share the entity's table.
                var complexTypeComplexType = runtimeComplexProperty.ComplexType;

                // TechDatenType keeps its values in named private fields such as _archiviert
                // rather than auto-property backing fields; renaming such a field makes GetField
                // return null. The sentinel false is the bool default.
                var archiviert = complexTypeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    sentinel: false);
                // Each member gets an explicit column name with a TechDaten prefix, so Archiviert
                // is stored in column TechDatenArchiviert; the prefix keeps these names apart from
                // the entity's own columns in the same table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // DateTime? with nullable true, so a row without this date holds NULL.
                var archiviertDatum = complexTypeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 gives the column a declared length of four characters; the same
                // limit is set on ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = complexTypeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime, so each row needs a value; its
                // sentinel new DateTime(1, 1, 1) with Unspecified kind equals default(DateTime),
                // the value of a field never assigned.
                var erstelltDatum = complexTypeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike ArchiviertUser, GeaendertUser and GeloeschtUser, ErstelltUser has no
                // nullable argument, so it is the one required user column of the four.
                var erstelltUser = complexTypeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same shape as ArchiviertDatum: a nullable date with its own prefixed column,
                // TechDatenGeaendertDatum.
                var geaendertDatum = complexTypeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexTypeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht follows the Archiviert pattern: a required bool with sentinel false,
                // followed by a nullable date and a nullable four-character user column.
                var geloescht = complexTypeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexTypeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexTypeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName may be NULL and allows up to 50 characters, longer than the
                // four-character user columns.
                var v5DbName = complexTypeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with strategy None, so it is stored as given and may be
                // NULL; it is not part of the entity's only key, which holds ID alone.
                var v5ID = complexTypeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's relational annotations: same schema and
                // table, and no function, query or view. Its columns therefore land in
                // ZALLELIO.ZeugnisseFaecher; changing the schema or table in CreateAnnotations
                // without changing it here would split the two mappings apart.
                complexTypeComplexType.AddAnnotation("Relational:FunctionName", null);
                complexTypeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexTypeComplexType.AddAnnotation("Relational:SqlQuery", null);
                complexTypeComplexType.AddAnnotation("Relational:TableName", "ZeugnisseFaecher");
                complexTypeComplexType.AddAnnotation("Relational:ViewName", null);
                complexTypeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller in Create ignores this return value; the property is already attached
                // to declaringType by AddComplexProperty.
                return runtimeComplexProperty;
            }
        }
    }
}
