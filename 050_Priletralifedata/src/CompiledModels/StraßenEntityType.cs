/*
 * Registers the Straßen entity in an Entity Framework Core runtime model. Create adds the entity
 * type to the given RuntimeModel, attaches twenty scalar properties bound to the public
 * auto-properties of the Straßen class and to their backing fields, and makes Id the single
 * primary key. CreateAnnotations then sets the relational mapping on that same entity type: schema
 * GEO, table Straßen, and no view, function or SQL query as a source. Create has to run first,
 * because CreateAnnotations only decorates an entity type that already exists in the model.
 */
namespace Priletra.life.data.CompiledModels;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Dynamic;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq.Expressions;
using System.Numerics;
using System.Reflection;
using Microsoft.EntityFrameworkCore.Diagnostics;

/// <summary>
/// The attribute marks the class as part of the Entity Framework internal surface. The class holds
/// no state; both methods are static and act only on the model objects passed in.
/// </summary>
[EntityFrameworkInternalAttribute()]
public class StraßenEntityType
{

    /// <summary>
    /// Builds the entity type, its properties and its key in one pass and returns it, so the caller
    /// can pass it to CreateAnnotations. baseEntityType stays null unless the caller supplies one,
    /// so Straßen is registered as a root type by default.
    /// </summary>
    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
    {
        Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType straßenEntityType;
        // The propertyCount of 20 and keyCount of 1 are capacity hints. They match exactly the
        // twenty AddProperty calls and the one AddKey call below, so adding or removing a property
        // means updating these counts as well.
        straßenEntityType = model.AddEntityType("Priletra.life.data.EntityClasses.Straßen", typeof(Priletra.life.data.EntityClasses.Straßen), baseEntityType, propertyCount: 20, keyCount: 1);

        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty iDProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty bUNDESLAND_NAMEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty bUNDESLAND_NUTSCODEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty gEMEINDE_AGSProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty gEMEINDE_LATProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty gEMEINDE_LONProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty gEMEINDE_NAMEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty gEMEINDE_RSProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty gEMEINDE_TYPProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty kREIS_NAMEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty kREIS_NUTSCODEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty kREIS_TYPProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty oRT_IDProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty oRT_LATProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty oRT_LONProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty oRT_NAMEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty pOSTLEITZAHLProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty rEGIERUNGSBEZIRK_NAMEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty rEGIERUNGSBEZIRK_NUTSCODEProperty;
        Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty sTRASSE_NAMEProperty;

        // Each property is bound by reflection to a public instance property declared on Straßen
        // itself (DeclaredOnly excludes inherited members) and to its compiler-named auto-property
        // backing field, so the name strings must match the entity class exactly. Id is generated
        // on add, and a sentinel of 0 tells EF that the key is still unset. With afterSaveBehavior
        // Throw, changing Id on an entity that has already been saved causes SaveChanges to throw.
        iDProperty = straßenEntityType.AddProperty("Id", typeof(int), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), valueGenerated: ValueGenerated.OnAdd, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: 0);
        // IdentityColumn maps Id to a SQL Server IDENTITY column. An inserted Straßen with Id 0
        // gets its value from the database, not from the application.
        iDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // AddProperty defaults nullable to false, so this string and every other one without
        // nullable: true is required. maxLength 30 caps the column length, and a longer value
        // fails when the database writes it.
        bUNDESLAND_NAMEProperty = straßenEntityType.AddProperty("BUNDESLAND_NAME", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("BUNDESLAND_NAME", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<BUNDESLAND_NAME>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 30);
        // Strategy None on every column but Id means that only Id is an identity column, and all
        // other values come from the application.
        bUNDESLAND_NAMEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        bUNDESLAND_NUTSCODEProperty = straßenEntityType.AddProperty("BUNDESLAND_NUTSCODE", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("BUNDESLAND_NUTSCODE", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<BUNDESLAND_NUTSCODE>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 3);
        bUNDESLAND_NUTSCODEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The string lengths differ per column, for example 3 for BUNDESLAND_NUTSCODE, 8 here, 20
        // for GEMEINDE_RS and 100 for STRASSE_NAME. Each limit is independent and must match the
        // table definition.
        gEMEINDE_AGSProperty = straßenEntityType.AddProperty("GEMEINDE_AGS", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("GEMEINDE_AGS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<GEMEINDE_AGS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 8);
        gEMEINDE_AGSProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The coordinates are non-nullable doubles, and sentinel 0.0 is simply the CLR default.
        // Because no value generation is set, a stored 0.0 is written as is and is not treated as
        // missing.
        gEMEINDE_LATProperty = straßenEntityType.AddProperty("GEMEINDE_LAT", typeof(double), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("GEMEINDE_LAT", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<GEMEINDE_LAT>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), sentinel: 0.0);
        gEMEINDE_LATProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        gEMEINDE_LONProperty = straßenEntityType.AddProperty("GEMEINDE_LON", typeof(double), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("GEMEINDE_LON", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<GEMEINDE_LON>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), sentinel: 0.0);
        gEMEINDE_LONProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        gEMEINDE_NAMEProperty = straßenEntityType.AddProperty("GEMEINDE_NAME", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("GEMEINDE_NAME", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<GEMEINDE_NAME>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 50);
        gEMEINDE_NAMEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        gEMEINDE_RSProperty = straßenEntityType.AddProperty("GEMEINDE_RS", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("GEMEINDE_RS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<GEMEINDE_RS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 20);
        gEMEINDE_RSProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        gEMEINDE_TYPProperty = straßenEntityType.AddProperty("GEMEINDE_TYP", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("GEMEINDE_TYP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<GEMEINDE_TYP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 40);
        gEMEINDE_TYPProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        kREIS_NAMEProperty = straßenEntityType.AddProperty("KREIS_NAME", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("KREIS_NAME", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<KREIS_NAME>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 50);
        kREIS_NAMEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        kREIS_NUTSCODEProperty = straßenEntityType.AddProperty("KREIS_NUTSCODE", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("KREIS_NUTSCODE", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<KREIS_NUTSCODE>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 5);
        kREIS_NUTSCODEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        kREIS_TYPProperty = straßenEntityType.AddProperty("KREIS_TYP", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("KREIS_TYP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<KREIS_TYP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 40);
        kREIS_TYPProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // ORT_ID is a plain required int with no generation and no key or relationship configured
        // here. The application has to supply its value, and a value of 0 is stored unchanged.
        oRT_IDProperty = straßenEntityType.AddProperty("ORT_ID", typeof(int), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("ORT_ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<ORT_ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), sentinel: 0);
        oRT_IDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        oRT_LATProperty = straßenEntityType.AddProperty("ORT_LAT", typeof(double), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("ORT_LAT", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<ORT_LAT>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), sentinel: 0.0);
        oRT_LATProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        oRT_LONProperty = straßenEntityType.AddProperty("ORT_LON", typeof(double), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("ORT_LON", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<ORT_LON>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), sentinel: 0.0);
        oRT_LONProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        oRT_NAMEProperty = straßenEntityType.AddProperty("ORT_NAME", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("ORT_NAME", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<ORT_NAME>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 80);
        oRT_NAMEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        pOSTLEITZAHLProperty = straßenEntityType.AddProperty("POSTLEITZAHL", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("POSTLEITZAHL", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<POSTLEITZAHL>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 5);
        pOSTLEITZAHLProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // REGIERUNGSBEZIRK_NAME is one of only two properties marked nullable: true. A null value
        // is stored as NULL here, while null in any other string column fails when saved.
        rEGIERUNGSBEZIRK_NAMEProperty = straßenEntityType.AddProperty("REGIERUNGSBEZIRK_NAME", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("REGIERUNGSBEZIRK_NAME", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<REGIERUNGSBEZIRK_NAME>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), nullable: true, maxLength: 30);
        rEGIERUNGSBEZIRK_NAMEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // This is the second nullable column, with a limit of 5, the same as KREIS_NUTSCODE and
        // POSTLEITZAHL.
        rEGIERUNGSBEZIRK_NUTSCODEProperty = straßenEntityType.AddProperty("REGIERUNGSBEZIRK_NUTSCODE", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("REGIERUNGSBEZIRK_NUTSCODE", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<REGIERUNGSBEZIRK_NUTSCODE>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), nullable: true, maxLength: 5);
        rEGIERUNGSBEZIRK_NUTSCODEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // STRASSE_NAME is the longest string column at 100 characters and the last of the twenty
        // properties, which brings the total to the propertyCount given above.
        sTRASSE_NAMEProperty = straßenEntityType.AddProperty("STRASSE_NAME", typeof(string), propertyInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetProperty("STRASSE_NAME", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Straßen).GetField("<STRASSE_NAME>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), maxLength: 100);
        sTRASSE_NAMEProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The key contains only iDProperty, so entity identity and change tracking depend on Id
        // alone. Two Straßen rows that share every other value are still distinct.
        var key = straßenEntityType.AddKey(new[] { iDProperty });
        // SetPrimaryKey promotes the key just added to the primary key, which the identity Id and
        // its Throw save behaviour depend on.
        straßenEntityType.SetPrimaryKey(key);
        return straßenEntityType;
    }

    /// <summary>
    /// Must receive the entity type that Create returned. It only adds annotations and never checks
    /// whether the entity type already has properties or keys.
    /// </summary>
    public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        // The null FunctionName, SqlQuery, ViewName and ViewSchema make the table the entity's
        // only source. Queries read from the table, and inserts and updates are written to it.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        // The GEO schema and the table name Straßen together form the SQL Server object
        // GEO.Straßen that EF targets.
        runtimeEntityType.AddAnnotation("Relational:Schema", "GEO");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        // The table name contains ß, so the database and its identifiers must accept that
        // character. EF quotes the name in brackets when it emits SQL.
        runtimeEntityType.AddAnnotation("Relational:TableName", "Straßen");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // False tells the SQL Server provider not to use an OUTPUT clause in INSERT and UPDATE
        // statements for this table. It reads back the identity Id generated by the database with
        // a separate statement in the same batch instead.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
