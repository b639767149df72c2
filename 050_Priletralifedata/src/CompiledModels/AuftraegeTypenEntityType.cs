/*
 * Builds the Entity Framework Core runtime metadata for the AuftraegeTypen entity class on a
 * RuntimeModel. Create registers the entity type, adds its eighteen scalar properties with their
 * column facets, and makes ID the single-column primary key. CreateAnnotations then maps that same
 * type to table AuftraegeTypen in schema QBASE, so it needs the object Create returned and must
 * run after it. Each property is bound to both its public property and its auto-property backing
 * field, and EF is told to prefer the field.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework internal API, so code outside EF that uses
    /// it gets an analyzer warning.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftraegeTypenEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to CreateAnnotations. A non-null
        /// baseEntityType places this type under that base in the inheritance hierarchy; null makes
        /// it a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The entity is keyed by its full CLR name, and the counts size its member collections
            // in advance. The eighteen AddProperty calls below match propertyCount, and the one
            // AddKey call matches keyCount.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeTypen",
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen),
                baseEntityType,
                propertyCount: 18,
                navigationCount: 10,
                keyCount: 1);

            // ID is database-generated on insert. Sentinel 0 is the value EF treats as "not yet
            // set", so a new entity whose ID is 0 gets its value from the database, while a
            // nonzero ID is sent as given. AfterSaveBehavior Throw makes any attempt to change ID
            // on an already saved entity fail with an exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<ID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column, which is where the OnAdd
            // value above comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PreferField makes EF read and write the backing field directly instead of calling
            // the property accessors. Sentinel 0 is the "unset" marker for this non-nullable int,
            // but no value generation is configured here, so a 0 is saved as an ordinary value.
            var aWArt = runtimeEntityType.AddProperty(
                "AWArt",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("AWArt", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<AWArt>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // Strategy None means SQL Server generates no value for this column. The same
            // annotation is repeated on every property except ID.
            aWArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A bool property with sentinel false. With no value generation configured, false is
            // simply written as false.
            var aWerforderlich = runtimeEntityType.AddProperty(
                "AWerforderlich",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("AWerforderlich", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<AWerforderlich>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            aWerforderlich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so the property is required, and its column is
            // limited to 255 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<Bezeichnung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 255);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable true allows NULL. Without a maxLength the column length is left unbounded
            // by this model.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<Eigenschaften>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool, mapped the same way as AWerforderlich.
            var emawUnterstuetzung = runtimeEntityType.AddProperty(
                "EmawUnterstuetzung",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("EmawUnterstuetzung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<EmawUnterstuetzung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            emawUnterstuetzung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool, mapped the same way as AWerforderlich.
            var fWerforderlich = runtimeEntityType.AddProperty(
                "FWerforderlich",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("FWerforderlich", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<FWerforderlich>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            fWerforderlich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with no length limit, mapped like Eigenschaften.
            var gesetzlicheGrundlage = runtimeEntityType.AddProperty(
                "GesetzlicheGrundlage",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("GesetzlicheGrundlage", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<GesetzlicheGrundlage>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            gesetzlicheGrundlage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool, mapped the same way as AWerforderlich.
            var inGeUnterstuetzung = runtimeEntityType.AddProperty(
                "InGeUnterstuetzung",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("InGeUnterstuetzung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<InGeUnterstuetzung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            inGeUnterstuetzung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string capped at 20 characters. A longer value is rejected by the database
            // column, not truncated by this metadata.
            var kuerzel = runtimeEntityType.AddProperty(
                "Kuerzel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("Kuerzel", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<Kuerzel>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 20);
            kuerzel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string capped at 50 characters. The next three properties use the same
            // shape.
            var kurzname = runtimeEntityType.AddProperty(
                "Kurzname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("Kurzname", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<Kurzname>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);
            kurzname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string of at most 50 characters.
            var kurznameAbschlussLuV = runtimeEntityType.AddProperty(
                "KurznameAbschlussLuV",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("KurznameAbschlussLuV", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<KurznameAbschlussLuV>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);
            kurznameAbschlussLuV.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string of at most 50 characters.
            var kurznameStartLuV = runtimeEntityType.AddProperty(
                "KurznameStartLuV",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("KurznameStartLuV", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<KurznameStartLuV>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);
            kurznameStartLuV.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string of at most 50 characters.
            var kurznameVerlaufLuV = runtimeEntityType.AddProperty(
                "KurznameVerlaufLuV",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("KurznameVerlaufLuV", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<KurznameVerlaufLuV>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);
            kurznameVerlaufLuV.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only string that is both optional and length-limited: it may be NULL, and a
            // non-null value holds at most 50 characters. Its name contains a non-ASCII character,
            // so the property name, the backing field lookup and the variable must all keep
            // exactly that spelling.
            var kürzelAnzeige = runtimeEntityType.AddProperty(
                "KürzelAnzeige",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("KürzelAnzeige", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<KürzelAnzeige>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            kürzelAnzeige.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool, mapped the same way as AWerforderlich.
            var lUVerforderlich = runtimeEntityType.AddProperty(
                "LUVerforderlich",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("LUVerforderlich", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<LUVerforderlich>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            lUVerforderlich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool, mapped the same way as AWerforderlich.
            var stufenverwendung = runtimeEntityType.AddProperty(
                "Stufenverwendung",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("Stufenverwendung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<Stufenverwendung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            stufenverwendung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string limited to 2 characters. For example, a three-character value does
            // not fit the column.
            var verfahrenszweig = runtimeEntityType.AddProperty(
                "Verfahrenszweig",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("Verfahrenszweig", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<Verfahrenszweig>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 2);
            verfahrenszweig.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the iD property object created above, so it must be added
            // after that property exists. A single-element array gives a one-column key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Promoting the key to primary key is what makes ID the identity EF uses to track
            // entities and build UPDATE and DELETE statements.
            runtimeEntityType.SetPrimaryKey(key);
            
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches the relational and SQL Server mapping to an entity type produced by Create.
        /// Every value is set explicitly, including the nulls.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view settings (here and below) leave the entity mapped
            // only to the table named here.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", (string)null);
            // Table and schema together give the mapped name QBASE.AuftraegeTypen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", (string)null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeTypen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", (string)null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", (string)null);
            // With false, SQL Server inserts and updates read back generated values such as ID
            // without using an OUTPUT clause in the statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
