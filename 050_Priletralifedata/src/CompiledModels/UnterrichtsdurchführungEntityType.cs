/*
 * Builds the runtime model entry for the Unterrichtsdurchführung entity so EF Core can use it
 * without building the model at startup. Create registers the ten scalar properties, the nested UE
 * complex property and four single-column indexes on the entity type. CreateForeignKey1 through
 * CreateForeignKey5 each take this entity type and an already built principal type and add one
 * relationship, and every one except the first also adds the navigation pair. CreateAnnotations
 * maps the entity to its schema and table. Create must run before any foreign key method, because
 * those look up properties by name and dereference the result with the null-forgiving operator.
 */
namespace Priletra.life.data.CompiledModels;

using System;
using System.Collections.Generic;
using System.Numerics;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

/// <summary>
/// Marks the class as EF Core infrastructure. Its static methods are called by the model assembly
/// code, not by application code.
/// </summary>
[EntityFrameworkInternal]
public class UnterrichtsdurchführungEntityType
{
    /// <summary>
    /// Returns the new entity type after all its own properties, the UE complex property and the
    /// indexes are in place. Passing baseEntityType puts it into a hierarchy that is told apart by
    /// the discriminator value given here.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // The declared counts must match what this file adds. That is ten properties, one complex
        // property, four navigations, five foreign keys and four indexes. Navigations come from
        // CreateForeignKey2 to 5, one on this side each, and foreign keys from all five methods.
        // Adding a member without raising its count will not fit the preallocated model.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.Unterrichtsdurchführung",
            typeof(Unterrichtsdurchführung),
            baseEntityType,
            discriminatorValue: "Unterrichtsdurchführung",
            propertyCount: 10,
            complexPropertyCount: 1,
            navigationCount: 4,
            foreignKeyCount: 5,
            unnamedIndexCount: 4);

        // Each property is bound to both the public property and the auto-property's backing
        // field, which EF reads and writes directly when materializing. DeclaredOnly finds members
        // only on Unterrichtsdurchführung itself, so a member moved to a base class would make the
        // lookup return null.
        var bemerkung = runtimeEntityType.AddProperty(
            "Bemerkung",
            typeof(string),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("Bemerkung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<Bemerkung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        // None tells the SQL Server provider not to treat this column as an identity or sequence
        // column. The same annotation is repeated on every scalar property below.
        bemerkung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // KursbuchID is a nullable int column here. Unlike the other ID columns in Create, no
        // index and no foreign key in this class refer to it.
        var kursbuchID = runtimeEntityType.AddProperty(
            "KursbuchID",
            typeof(int?),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("KursbuchID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<KursbuchID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        kursbuchID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var lehrkraftID = runtimeEntityType.AddProperty(
            "LehrkraftID",
            typeof(int?),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("LehrkraftID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<LehrkraftID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        lehrkraftID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The CLR name LehrkraftQL5 differs from its column, and the maxLength of 100 becomes the
        // column length for this string.
        var lehrkraftQL5 = runtimeEntityType.AddProperty(
            "LehrkraftQL5",
            typeof(string),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("LehrkraftQL5", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<LehrkraftQL5>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            maxLength: 100,
            nullable: true);
        // The column is named Lehrkraft, the same word as the Lehrkraft navigation added in
        // CreateForeignKey2. The navigation itself is backed by LehrkraftID, not by this text
        // column.
        lehrkraftQL5.AddAnnotation("Relational:ColumnName", "Lehrkraft");
        lehrkraftQL5.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var lerninhalte = runtimeEntityType.AddProperty(
            "Lerninhalte",
            typeof(string),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("Lerninhalte", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<Lerninhalte>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        lerninhalte.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var methoden = runtimeEntityType.AddProperty(
            "Methoden",
            typeof(string),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("Methoden", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<Methoden>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        methoden.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // TeilnahmeverlaufID is a non-nullable int, and sentinel 0 marks the unset value. An
        // entity whose value is still 0 is treated as not having one, for example before its
        // Teilnahmeverlauf is attached.
        var teilnahmeverlaufID = runtimeEntityType.AddProperty(
            "TeilnahmeverlaufID",
            typeof(int),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var thema = runtimeEntityType.AddProperty(
            "Thema",
            typeof(string),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("Thema", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<Thema>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        // The property Thema is stored in the column Bezeichnung. Queries and raw SQL must use the
        // column name.
        thema.AddAnnotation("Relational:ColumnName", "Bezeichnung");
        thema.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var unterrichtID = runtimeEntityType.AddProperty(
            "UnterrichtID",
            typeof(int?),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("UnterrichtID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<UnterrichtID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        unterrichtID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var unterrichteInhaltID = runtimeEntityType.AddProperty(
            "UnterrichteInhaltID",
            typeof(int?),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("UnterrichteInhaltID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<UnterrichteInhaltID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        unterrichteInhaltID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Adds the UE complex property with its three scalars and the nested Zeitraum. It runs
        // before the indexes, but the indexes use only scalar properties declared above.
        UEComplexProperty.Create(runtimeEntityType);

        // One index per foreign key column follows, covering LehrkraftID, TeilnahmeverlaufID,
        // UnterrichtID and UnterrichteInhaltID. That makes the four indexes the entity type
        // declared.
        var index = runtimeEntityType.AddIndex(
            new[] { lehrkraftID });

        var index0 = runtimeEntityType.AddIndex(
            new[] { teilnahmeverlaufID });

        var index1 = runtimeEntityType.AddIndex(
            new[] { unterrichtID });

        var index2 = runtimeEntityType.AddIndex(
            new[] { unterrichteInhaltID });

        return runtimeEntityType;
    }

    /// <summary>
    /// Links this entity's ID to the principal's ID as a required, unique key, which gives a
    /// one-to-one relationship that shares the primary key value. It adds no navigation on either
    /// side. With cascade, deleting the principal row also deletes the matching row here.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // ID is not added in Create, so this lookup relies on the property being reachable on the
        // declaring type, for example through its base type. The principal must already have a key
        // on its ID property, or the null-forgiving FindKey result fails.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true,
            unique: true);

        return runtimeForeignKey;
    }

    /// <summary>
    /// Optional link from LehrkraftID to the principal's ID, with the principal's CLR type being
    /// PersonenBase. No delete behavior or required flag is passed, so the defaults of
    /// AddForeignKey apply.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrkraftID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType);

        // onDependent true puts the single-reference navigation Lehrkraft on this entity.
        var lehrkraft = declaringEntityType.AddNavigation("Lehrkraft",
            runtimeForeignKey,
            onDependent: true,
            typeof(PersonenBase),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("Lehrkraft", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<Lehrkraft>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        // The inverse side is a List of Unterrichtsdurchführung on PersonenBase. Its property and
        // backing field must exist on that exact class because of DeclaredOnly.
        var unterrichtsdurchführung = principalEntityType.AddNavigation("Unterrichtsdurchführung",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Unterrichtsdurchführung>),
            propertyInfo: typeof(PersonenBase).GetProperty("Unterrichtsdurchführung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PersonenBase).GetField("<Unterrichtsdurchführung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// Required, cascading link from TeilnahmeverlaufID to the principal's ID. Deleting a
    /// Teilnahmeverlauf row deletes its Unterrichtsdurchführung rows.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
            runtimeForeignKey,
            onDependent: true,
            typeof(Teilnahmeverlauf),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        // On Teilnahmeverlauf, the collection is spelled Unterrichtsdurchfuehrung with ue. On
        // PersonenBase, Unterrichte and UnterrichteInhalte it is spelled with ü. Each name must
        // match that class's CLR member exactly.
        var unterrichtsdurchfuehrung = principalEntityType.AddNavigation("Unterrichtsdurchfuehrung",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Unterrichtsdurchführung>),
            propertyInfo: typeof(Teilnahmeverlauf).GetProperty("Unterrichtsdurchfuehrung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Teilnahmeverlauf).GetField("<Unterrichtsdurchfuehrung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// Optional link from UnterrichtID to the principal's ID, with Unterricht navigating to
    /// Unterrichte on this side and a List back on Unterrichte.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UnterrichtID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType);

        var unterricht = declaringEntityType.AddNavigation("Unterricht",
            runtimeForeignKey,
            onDependent: true,
            typeof(Unterrichte),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("Unterricht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<Unterricht>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        var unterrichtsdurchfuehrung = principalEntityType.AddNavigation("Unterrichtsdurchführung",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Unterrichtsdurchführung>),
            propertyInfo: typeof(Unterrichte).GetProperty("Unterrichtsdurchführung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichte).GetField("<Unterrichtsdurchführung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// Optional link from UnterrichteInhaltID to the principal's ID. It has the navigation
    /// UnterrichteInhalt here and a List of Unterrichtsdurchführung on UnterrichteInhalte.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UnterrichteInhaltID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType);

        var unterrichteInhalt = declaringEntityType.AddNavigation("UnterrichteInhalt",
            runtimeForeignKey,
            onDependent: true,
            typeof(UnterrichteInhalte),
            propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("UnterrichteInhalt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Unterrichtsdurchführung).GetField("<UnterrichteInhalt>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        var unterrichtsdurchfuehrung = principalEntityType.AddNavigation("Unterrichtsdurchführung",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Unterrichtsdurchführung>),
            propertyInfo: typeof(UnterrichteInhalte).GetProperty("Unterrichtsdurchführung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(UnterrichteInhalte).GetField("<Unterrichtsdurchführung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// Places the entity in table Unterrichtsdurchfuehrung of schema ZALLELIO, with no view, function
    /// or raw SQL source. The complex types below repeat the same table and schema so their columns
    /// land in this table.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        // Null values state explicitly that no function, SQL query or view is the source. Together
        // with the schema and table name below, this leaves the table as the only mapping.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "Unterrichtsdurchfuehrung");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With false, the SQL Server provider writes inserts and updates without an OUTPUT clause
        // and reads generated values back by another statement.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
    /// <summary>
    /// Builds the UE property, whose CLR type is UnterrichtszeitType, as a complex type stored
    /// inline in this entity's row, together with its nested Zeitraum.
    /// </summary>
    public static class UEComplexProperty
    {
        public static RuntimeComplexProperty Create(
            RuntimeEntityType declaringType)
        {
            // The complex type name joins the entity name, the property name and the CLR type, so
            // it is unique within the model. propertyCount 3 covers IstBerechnet, UE and UeBasis,
            // and complexPropertyCount 1 covers Zeitraum.
            var property = declaringType.AddComplexProperty(
                "UE",
                typeof(UnterrichtszeitType),
                "Priletra.life.data.EntityClasses.Unterrichtsdurchführung.UE#UnterrichtszeitType",
                typeof(UnterrichtszeitType),
                propertyInfo: typeof(Unterrichtsdurchführung).GetProperty("UE", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Unterrichtsdurchführung).GetField("<UE>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyCount: 3,
                complexPropertyCount: 1);
            // Scalars and the nested complex property are added to this complex type, not to the
            // entity type, so they are reached through the UE property.
            var complexType = property.ComplexType;

            // IstBerechnet is bound to the private field _istBerechnet rather than to an
            // auto-property backing field.
            var iSTBERECHNET = complexType.AddProperty(
                "IstBerechnet",
                typeof(bool?),
                propertyInfo: typeof(UnterrichtszeitType).GetProperty("IstBerechnet", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UnterrichtszeitType).GetField("_istBerechnet", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Column names are given explicitly. IstBerechnet and UeBasis get the UE prefix,
            // becoming UEIstBerechnet and UEUeBasis, while the UE scalar keeps the plain column
            // UE.
            iSTBERECHNET.AddAnnotation("Relational:ColumnName", "UEIstBerechnet");
            iSTBERECHNET.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // fieldInfo is null, so EF reads and writes UE through the property's own getter and
            // setter. Any logic in those accessors runs on load and save.
            var uE = complexType.AddProperty(
                "UE",
                typeof(double?),
                propertyInfo: typeof(UnterrichtszeitType).GetProperty("UE", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: null,
                nullable: true);
            uE.AddAnnotation("Relational:ColumnName", "UE");
            uE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UeBasis is backed by the field _ueBasis and stored as a nullable double in
            // UEUeBasis.
            var ueBasis = complexType.AddProperty(
                "UeBasis",
                typeof(double?),
                propertyInfo: typeof(UnterrichtszeitType).GetProperty("UeBasis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UnterrichtszeitType).GetField("_ueBasis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ueBasis.AddAnnotation("Relational:ColumnName", "UEUeBasis");
            ueBasis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nested Zeitraum is created inside UE. Its columns still go into the same entity
            // table, because this complex type and the nested one both carry the same table
            // annotations.
            var zeitraum = ZeitraumComplexProperty.Create(
                complexType);

            complexType.AddAnnotation("Relational:FunctionName", null);
            complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
            complexType.AddAnnotation("Relational:SqlQuery", null);
            complexType.AddAnnotation("Relational:TableName", "Unterrichtsdurchfuehrung");
            complexType.AddAnnotation("Relational:ViewName", null);
            complexType.AddAnnotation("Relational:ViewSchema", null);

            return property;
        }
        /// <summary>
        /// Builds the Zeitraum property of UnterrichtszeitType, with CLR type ZeitraumType, holding
        /// two nullable DateTime values.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(
                RuntimeComplexType declaringType)
            {
                // The name extends the UE complex type name with Zeitraum#ZeitraumType.
                // propertyCount 2 matches Bis and Von, and the property is bound to the field
                // _zeitraum.
                var property = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.Unterrichtsdurchführung.UE#UnterrichtszeitType.Zeitraum#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(UnterrichtszeitType).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(UnterrichtszeitType).GetField("_zeitraum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);
                var complexType = property.ComplexType;

                // Bis and Von are backed by the lowercase fields bis and von on ZeitraumType.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The columns are ZeitraumBis and ZeitraumVon, with no UE prefix, even though they
                // are nested under UE.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the entity's schema, table and null source annotations at this nesting
                // level, matching the UE complex type above.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Unterrichtsdurchfuehrung");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return property;
            }
        }
    }
}
