/*
 * Builds the Entity Framework Core runtime metadata for the TechDaten complex property of the
 * AghAbrechnungenTn entity type, together with the twelve scalar properties of its complex type,
 * for SQL Server. Create first registers the complex property on the declaring entity type. It
 * then takes that property's ComplexType and adds each scalar property with its backing field,
 * nullability, length limit and column name. Every column name is the property name prefixed with
 * TechDaten, and the complex type is annotated with the AghAbrechnungenTn table in the EMAW
 * schema, so these values are stored as columns of the owning entity's row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Data.SqlClient;
using System;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class AghAbrechnungenTnEntityType
    {
        /// <summary>
        /// Static holder for the one factory method that attaches the TechDaten complex property to
        /// the AghAbrechnungenTn runtime entity type.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the TechDaten complex property and its twelve scalar properties to
            /// declaringType and returns the complex property. The complex property must be created
            /// first, because the scalar properties hang off its ComplexType. Calling this twice on
            /// the same entity type would try to register the same property name again.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument names the complex type after the owning entity, the property
                // and the CLR type. This lets TechDatenType be mapped separately under each owner.
                // The property is read through the auto-property backing field because of
                // PreferField, and propertyCount 12 matches the twelve AddProperty calls below. If
                // a property is added or removed, this count must change with it.
                var tECHDATEN = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AghAbrechnungenTn.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AghAbrechnungenTn).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AghAbrechnungenTn).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    discriminatorProperty: null,
                    discriminatorValue: null,
                    propertyCount: 12);

                // All scalar properties below are added to this complex type, not to
                // declaringType, so they belong to TechDaten rather than directly to the entity.
                var tECHDATENType = tECHDATEN.ComplexType;

                // Non-nullable bool read and written through the private field _archiviert,
                // because PreferField skips the property accessors. DeclaredOnly limits reflection
                // to members declared on TechDatenType itself. If the field is renamed, GetField
                // returns null and the mapping no longer matches the class. The sentinel false is
                // the CLR default, which EF treats as the unset value.
                var archiviert = tECHDATENType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // The column name joins the TechDaten prefix and the property name, so Archiviert
                // is stored in column TechDatenArchiviert of the owner's table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                // With strategy None and ValueGenerated.Never, SQL Server never supplies this
                // value. Whatever the object holds, including false, is written as is.
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime with no sentinel, so null means no value. It is saved on both
                // insert and update.
                var archiviertDatum = tECHDATENType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Maps to column TechDatenArchiviertDatum, following the same prefix rule as every
                // other scalar here.
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                // No identity or sequence is used, so a missing date stays null in the database
                // instead of being filled by the server.
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string limited to 4 characters. A value such as "ABCDE" exceeds the
                // limit and may be rejected or cut off by the column.
                var archiviertUser = tECHDATENType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // Stored in column TechDatenArchiviertUser.
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                // The application supplies this value; the database does not generate it.
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable DateTime whose sentinel, year 1 January 1 midnight with kind
                // Unspecified, equals default(DateTime). An unassigned field therefore counts as
                // not set, but with no value generation it is still written as that minimum date.
                var erstelltDatum = tECHDATENType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // Stored in column TechDatenErstelltDatum.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                // No server-side generation, so the code must fill this date before saving.
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only user string here with nullable false, so a row cannot be saved with a
                // null value for it. Like the other user fields, it holds at most 4 characters.
                var erstelltUser = tECHDATENType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // Stored in column TechDatenErstelltUser.
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                // Never generated by SQL Server, so a missing value cannot be filled in by the
                // database.
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, null when no value is set. PropertySaveBehavior.Save on both
                // sides means later updates overwrite it.
                var geaendertDatum = tECHDATENType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored in column TechDatenGeaendertDatum.
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                // No server-side generation; the application supplies every value.
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string with the same 4-character limit as the other user fields.
                var geaendertUser = tECHDATENType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // Stored in column TechDatenGeaendertUser.
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                // Value generation is off, so only what the object holds is saved.
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool mapped like Archiviert, with false as both the sentinel and
                // the CLR default. It is saved on both insert and update, like the other flag.
                var geloescht = tECHDATENType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // Stored in column TechDatenGeloescht.
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                // Not generated by the server, so the flag keeps whatever value the code sets.
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime read and written through _geloeschtDatum, with null standing
                // for no value.
                var geloeschtDatum = tECHDATENType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored in column TechDatenGeloeschtDatum.
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                // No identity strategy; the value comes only from the application.
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string, at most 4 characters, read through the private field
                // _geloeschtUser.
                var geloeschtUser = tECHDATENType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                // Stored in column TechDatenGeloeschtUser.
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                // The database does not generate this value.
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string with a 50-character limit, wider than the 4 characters allowed
                // for the user fields above.
                var v5DbName = tECHDATENType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50);
                // Stored in column TechDatenV5DbName.
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                // No server generation; the value is written exactly as held.
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int read and written through _v5ID. Null stores as NULL, while 0 is a
                // distinct stored value.
                var v5ID = tECHDATENType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored in column TechDatenV5ID.
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                // Strategy None means this int column is not an identity column, even though it is
                // numeric.
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A null function name, SQL query and view name, here and below, leave the complex
                // type mapped only to a table.
                tECHDATENType.AddAnnotation("Relational:FunctionName", null);
                // The schema and table name below match the owning entity's table, so the twelve
                // TechDaten columns live in that same table.
                tECHDATENType.AddAnnotation("Relational:Schema", "EMAW");
                tECHDATENType.AddAnnotation("Relational:SqlQuery", null);
                tECHDATENType.AddAnnotation("Relational:TableName", "AghAbrechnungenTn");
                tECHDATENType.AddAnnotation("Relational:ViewName", null);
                tECHDATENType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the finished complex property, after all twelve scalar properties and
                // the table annotations have been added to it.
                return tECHDATEN;
            }
        }
    }
}
