/*
 * Describes the Errorcodes entity to EF Core's runtime model for SQL Server. Create registers the
 * entity type, its eight properties and the primary key on ID, and returns the entity type.
 * CreateAnnotations then takes that returned object and adds the table mapping, so Create must run
 * first. Each property is bound both to its public property and to its auto-property backing
 * field, which lets EF Core read and write the value directly.
 */
namespace Priletra.life.data.CompiledModels
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using System.Reflection;
    using Priletra.life.data.EntityClasses;
    
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class ErrorcodesEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts of 8 properties and 1 key must match the AddProperty and AddKey calls
            // below. Change these numbers whenever you add or remove a property or key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Errorcodes",
                typeof(Errorcodes),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 8,
                keyCount: 1);
    
            // nullable: true makes Bereich optional. Properties that do not pass nullable are
            // required, so Beschreibung, Kategorie and Titel must hold a value. maxLength 5 limits
            // this column to five characters.
            var bereich = runtimeEntityType.AddProperty(
                "Bereich",
                typeof(string),
                propertyInfo: typeof(Errorcodes).GetProperty("Bereich", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<Bereich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 5);
            // The None strategy means SQL Server never fills this column on its own; the value
            // always comes from the entity.
            bereich.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // With no maxLength, Beschreibung has no length limit in this metadata. This also
            // applies to BeschreibungEndkunde.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Errorcodes).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            var beschreibungEndkunde = runtimeEntityType.AddProperty(
                "BeschreibungEndkunde",
                typeof(string),
                propertyInfo: typeof(Errorcodes).GetProperty("BeschreibungEndkunde", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<BeschreibungEndkunde>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save);
            beschreibungEndkunde.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // A sentinel of 0 is the int value EF Core treats as "not set". Datentyp has no value
            // generation, so 0 is still saved as an ordinary value.
            var datentyp = runtimeEntityType.AddProperty(
                "Datentyp",
                typeof(int),
                propertyInfo: typeof(Errorcodes).GetProperty("Datentyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<Datentyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            datentyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            var fehlernummer = runtimeEntityType.AddProperty(
                "Fehlernummer",
                typeof(string),
                propertyInfo: typeof(Errorcodes).GetProperty("Fehlernummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<Fehlernummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20);
            fehlernummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // ID is the only generated property. It gets its value on insert from a SQL Server
            // identity column. Because of the sentinel of 0, a new entity with ID 0 gets its ID
            // from the database; any other value is sent as given. PropertySaveBehavior.Throw
            // makes saving fail if ID is changed after the row exists.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Errorcodes).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
    
            var kategorie = runtimeEntityType.AddProperty(
                "Kategorie",
                typeof(string),
                propertyInfo: typeof(Errorcodes).GetProperty("Kategorie", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<Kategorie>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 10);
            kategorie.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            var titel = runtimeEntityType.AddProperty(
                "Titel",
                typeof(string),
                propertyInfo: typeof(Errorcodes).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Errorcodes).GetField("<Titel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250);
            titel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // The primary key has one part, ID. This is the only key counted in keyCount.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
    
            return runtimeEntityType;
        }
    
        /// <summary>
        /// Call this with the entity type that Create returns. It maps the entity to the table
        /// BAMF.Errorcodes. The null function, SQL query and view annotations mean the entity is
        /// read from and written to that table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "BAMF");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Errorcodes");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turning off UseSqlOutputClause stops EF Core from using an OUTPUT clause on saves to
            // this table. EF Core then reads back the generated ID another way. SQL Server rejects
            // an OUTPUT clause without INTO on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
