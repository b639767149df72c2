/*
 * Builds the Entity Framework Core runtime metadata for the PriletraRechnungenTn entity: six
 * scalar properties, three complex properties stored in the same table, a primary key, two
 * indexes, two foreign keys with their navigations, and table annotations. Create must run first.
 * CreateForeignKey1 and CreateForeignKey2 look up "DatenbankID", "RechnungspositionID" and the
 * principal's "ID" key by name, and those exist only after Create has added them. Every member is
 * bound by reflection to its public property and its backing field. Renaming a property or
 * changing its backing field therefore changes what these lookups return.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels;

/// <summary>
/// Holds only static builders that fill an existing RuntimeModel. It is marked as Entity Framework
/// internal metadata, not as an API for application code.
/// </summary>
[EntityFrameworkInternal]
public class PriletraRechnungenTnEntityType
{
    /// <summary>
    /// Registers the entity type on the model, adds its scalar and complex properties, then the key
    /// and the indexes, and returns the type so that the foreign-key and annotation builders can
    /// use it later. A null baseEntityType leaves the type without a base type.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // The counts are sized to what this method and the foreign-key builders add: six
        // AddProperty calls, three complex properties, one navigation on this side per foreign
        // key, two foreign keys, two indexes and one key. Keep them in step when a member is added
        // or removed.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.PriletraRechnungenTn",
            typeof(PriletraRechnungenTn),
            baseEntityType,
            propertyCount: 6,
            complexPropertyCount: 3,
            navigationCount: 2,
            foreignKeyCount: 2,
            unnamedIndexCount: 2,
            keyCount: 1);

        // Together with the identity strategy below, the database assigns ID on insert. Because
        // the sentinel is 0, an entity whose ID is still 0 counts as unset and is inserted without
        // an ID; the identity value is then read back. Throw makes SaveChanges fail if ID is
        // changed after the row has been saved.
        var id = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        // IdentityColumn makes SQL Server generate this key, which matches ValueGenerated.OnAdd
        // above.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // AuftragID is a plain required int column. No foreign key is defined for it in this model
        // type, so its value is written exactly as the entity holds it.
        var auftragID = runtimeEntityType.AddProperty(
            "AuftragID",
            typeof(int),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        // None states that this column gets no identity or sequence value on SQL Server.
        auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // No nullable argument is passed, so the name is a required column limited to 255
        // characters.
        var auftragname = runtimeEntityType.AddProperty(
            "Auftragname",
            typeof(string),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("Auftragname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<Auftragname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            maxLength: 255);
        auftragname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // This is the required foreign-key column used by CreateForeignKey1, and the DatenbankID
        // index below is built on it.
        var datenbankID = runtimeEntityType.AddProperty(
            "DatenbankID",
            typeof(int),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("DatenbankID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<DatenbankID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        datenbankID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Being int? with nullable: true makes the link to an invoice position optional. A null
        // value means the row belongs to no position.
        var rechnungspositionID = runtimeEntityType.AddProperty(
            "RechnungspositionID",
            typeof(int?),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("RechnungspositionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<RechnungspositionID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        rechnungspositionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // TnVID is a required int column with no index or foreign key in this builder.
        var tnVID = runtimeEntityType.AddProperty(
            "TnVID",
            typeof(int),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("TnVID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<TnVID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        tnVID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Each call adds a non-nullable complex property whose members become prefixed columns of
        // this same table, not a separate table.
        AktivZeitraumComplexProperty.Create(runtimeEntityType);
        NameComplexProperty.Create(runtimeEntityType);
        TeilnahmezeitraumComplexProperty.Create(runtimeEntityType);

        // The key is built on the generated ID alone. CreateForeignKey1 and CreateForeignKey2 find
        // the principal's key through FindKey on its "ID" property, so the principal type must
        // also have gone through its own Create.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // The indexes are unnamed and, with no unique flag, non-unique. The variable names follow
        // the conventional IX_ naming and support lookups and cascades on the two foreign-key
        // columns.
        var iX_PriletraRechnungenTn_DatenbankID = runtimeEntityType.AddIndex(
            new[] { datenbankID });

        var iX_PriletraRechnungenTn_RechnungspositionID = runtimeEntityType.AddIndex(
            new[] { rechnungspositionID });

        return runtimeEntityType;
    }

    /// <summary>
    /// DatenbankID is a required link to PriletraVerträgeDatenbanken.ID. With Cascade, deleting a
    /// contract database row also deletes every billed participant row that points to it.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // The null-forgiving operators assume that Create has already run on both entity types.
        // Without that, FindProperty or FindKey returns null and the foreign key cannot be built.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DatenbankID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // The dependent side exposes the parent as Datenbank. The parent exposes its rows as the
        // PriletraRechnungenTn list, so both navigations describe the same foreign key.
        var datenbank = declaringEntityType.AddNavigation("Datenbank",
            runtimeForeignKey,
            onDependent: true,
            typeof(PriletraVerträgeDatenbanken),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("Datenbank", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<Datenbank>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        // Registering the collection on the principal lets Entity Framework fix up both ends.
        // Loading rows for one contract database fills its list and sets Datenbank on each row.
        var priletraRechnungenTn = principalEntityType.AddNavigation("PriletraRechnungenTn",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<PriletraRechnungenTn>),
            propertyInfo: typeof(PriletraVerträgeDatenbanken).GetProperty("PriletraRechnungenTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PriletraVerträgeDatenbanken).GetField("<PriletraRechnungenTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        // The caller gets the foreign key back and can attach further metadata to it.
        return runtimeForeignKey;
    }

    /// <summary>
    /// Links RechnungspositionID to Rechnungspositionen.ID. Without required: true the relationship
    /// is optional. Cascade still applies: deleting a position deletes every row whose
    /// RechnungspositionID points to it, while rows with a null value are not touched.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RechnungspositionID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade);

        // Rechnungsposition is the reference from this row to its invoice position, and it stays
        // null when RechnungspositionID is null.
        var rechnungsposition = declaringEntityType.AddNavigation("Rechnungsposition",
            runtimeForeignKey,
            onDependent: true,
            typeof(Rechnungspositionen),
            propertyInfo: typeof(PriletraRechnungenTn).GetProperty("Rechnungsposition", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PriletraRechnungenTn).GetField("<Rechnungsposition>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        // On the Rechnungspositionen side, the collection of these rows is exposed under the name
        // InternQRT, not under the entity's name.
        var internQRT = principalEntityType.AddNavigation("InternQRT",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<PriletraRechnungenTn>),
            propertyInfo: typeof(Rechnungspositionen).GetProperty("InternQRT", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Rechnungspositionen).GetField("<InternQRT>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        // The caller receives this second foreign key the same way as the first.
        return runtimeForeignKey;
    }

    /// <summary>
    /// The null function, query and view annotations pin the mapping to the table
    /// SELTANIA.PriletraRechnungenTn only.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "SELTANIA");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "PriletraRechnungenTn");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With false, Entity Framework does not use a plain OUTPUT clause to read back the
        // generated ID after an insert and fetches it another way. SQL Server rejects a plain
        // OUTPUT clause on tables with enabled triggers.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }

    /// <summary>
    /// Maps AktivZeitraum, one of two ZeitraumType values on the entity. The complex-type name is
    /// made unique with the "#ZeitraumType" suffix after the property path, so the two uses of the
    /// same CLR type stay separate in the model.
    /// </summary>
    public static class AktivZeitraumComplexProperty
    {
        public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
        {
            // nullable: false means the entity must always carry an AktivZeitraum instance.
            // propertyCount 2 matches the Bis and Von properties added below.
            var aktivZeitraum = declaringType.AddComplexProperty(
                "AktivZeitraum",
                typeof(ZeitraumType),
                "Priletra.life.data.EntityClasses.PriletraRechnungenTn.AktivZeitraum#ZeitraumType",
                typeof(ZeitraumType),
                propertyInfo: typeof(PriletraRechnungenTn).GetProperty("AktivZeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PriletraRechnungenTn).GetField("<AktivZeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                propertyCount: 2);

            // Members are added to the complex type itself, not to the entity, which is why
            // ColumnName annotations are needed to place them in the owner's table.
            var aktivZeitraumType = aktivZeitraum.ComplexType;

            // Bis is bound to the private field "bis", not to an auto-property backing field. An
            // open-ended period is stored as NULL.
            var bis = aktivZeitraumType.AddProperty(
                "Bis",
                typeof(DateTime?),
                propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The "AktivZeitraum" prefix keeps this column apart from TeilnahmezeitraumBis, which
            // comes from the same ZeitraumType member.
            bis.AddAnnotation("Relational:ColumnName", "AktivZeitraumBis");
            bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Von mirrors Bis: it is a nullable DateTime bound to the field "von", so a period can
            // have an open start as well as an open end.
            var von = aktivZeitraumType.AddProperty(
                "Von",
                typeof(DateTime?),
                propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The column name uses the same prefix as Bis, which gives the pair AktivZeitraumVon
            // and AktivZeitraumBis.
            von.AddAnnotation("Relational:ColumnName", "AktivZeitraumVon");
            von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex type's annotations repeat the owner's schema and table because its
            // columns live in SELTANIA.PriletraRechnungenTn.
            aktivZeitraumType.AddAnnotation("Relational:FunctionName", null);
            aktivZeitraumType.AddAnnotation("Relational:Schema", "SELTANIA");
            aktivZeitraumType.AddAnnotation("Relational:SqlQuery", null);
            aktivZeitraumType.AddAnnotation("Relational:TableName", "PriletraRechnungenTn");
            aktivZeitraumType.AddAnnotation("Relational:ViewName", null);
            aktivZeitraumType.AddAnnotation("Relational:ViewSchema", null);

            return aktivZeitraum;
        }
    }

    /// <summary>
    /// Maps the entity's Name value into four nullable string columns of the owner's table, each
    /// prefixed with "Name".
    /// </summary>
    public static class NameComplexProperty
    {
        public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
        {
            // The complex property itself is required, while each of its four members may hold
            // null. An entity therefore always has a Name object, even when all of its parts are
            // empty.
            var name = declaringType.AddComplexProperty(
                "Name",
                typeof(NameType),
                "Priletra.life.data.EntityClasses.PriletraRechnungenTn.Name#NameType",
                typeof(NameType),
                propertyInfo: typeof(PriletraRechnungenTn).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PriletraRechnungenTn).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                propertyCount: 4);

            var nameType = name.ComplexType;

            // Each NameType member is bound to an underscore field such as _anrede. Renaming those
            // fields breaks the GetField lookups here.
            var anrede = nameType.AddProperty(
                "Anrede",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Anrede", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(NameType).GetField("_anrede", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            // Without these ColumnName annotations, members of NameType and ZeitraumType could
            // produce column names that collide with other columns of the same table.
            anrede.AddAnnotation("Relational:ColumnName", "NameAnrede");
            anrede.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last and first names allow 100 characters, while salutation and title allow 50.
            var nachname = nameType.AddProperty(
                "Nachname",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Nachname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(NameType).GetField("_nachname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            nachname.AddAnnotation("Relational:ColumnName", "NameNachname");
            nachname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var titel = nameType.AddProperty(
                "Titel",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(NameType).GetField("_titel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            titel.AddAnnotation("Relational:ColumnName", "NameTitel");
            titel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vorname = nameType.AddProperty(
                "Vorname",
                typeof(string),
                propertyInfo: typeof(NameType).GetProperty("Vorname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(NameType).GetField("_vorname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            vorname.AddAnnotation("Relational:ColumnName", "NameVorname");
            vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex type repeats the owner's schema and table names, like the other two
            // complex types.
            nameType.AddAnnotation("Relational:FunctionName", null);
            nameType.AddAnnotation("Relational:Schema", "SELTANIA");
            nameType.AddAnnotation("Relational:SqlQuery", null);
            nameType.AddAnnotation("Relational:TableName", "PriletraRechnungenTn");
            nameType.AddAnnotation("Relational:ViewName", null);
            nameType.AddAnnotation("Relational:ViewSchema", null);

            return name;
        }
    }

    /// <summary>
    /// Maps Teilnahmezeitraum the same way as AktivZeitraum. It uses the same ZeitraumType fields,
    /// but the complex-type name and the column prefix are different.
    /// </summary>
    public static class TeilnahmezeitraumComplexProperty
    {
        public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
        {
            // The type name ends in "Teilnahmezeitraum#ZeitraumType", which sets it apart from the
            // AktivZeitraum complex type built from the same CLR type.
            var teilnahmezeitraum = declaringType.AddComplexProperty(
                "Teilnahmezeitraum",
                typeof(ZeitraumType),
                "Priletra.life.data.EntityClasses.PriletraRechnungenTn.Teilnahmezeitraum#ZeitraumType",
                typeof(ZeitraumType),
                propertyInfo: typeof(PriletraRechnungenTn).GetProperty("Teilnahmezeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PriletraRechnungenTn).GetField("<Teilnahmezeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                propertyCount: 2);

            var teilnahmezeitraumType = teilnahmezeitraum.ComplexType;

            var bis = teilnahmezeitraumType.AddProperty(
                "Bis",
                typeof(DateTime?),
                propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // A record can therefore hold two independent periods in one row, for example
            // TeilnahmezeitraumVon set and TeilnahmezeitraumBis NULL next to a fully set
            // AktivZeitraum.
            bis.AddAnnotation("Relational:ColumnName", "TeilnahmezeitraumBis");
            bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var von = teilnahmezeitraumType.AddProperty(
                "Von",
                typeof(DateTime?),
                propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            von.AddAnnotation("Relational:ColumnName", "TeilnahmezeitraumVon");
            von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Placing the complex type in SELTANIA.PriletraRechnungenTn keeps its columns in the
            // owner's row rather than in another table.
            teilnahmezeitraumType.AddAnnotation("Relational:FunctionName", null);
            teilnahmezeitraumType.AddAnnotation("Relational:Schema", "SELTANIA");
            teilnahmezeitraumType.AddAnnotation("Relational:SqlQuery", null);
            teilnahmezeitraumType.AddAnnotation("Relational:TableName", "PriletraRechnungenTn");
            teilnahmezeitraumType.AddAnnotation("Relational:ViewName", null);
            teilnahmezeitraumType.AddAnnotation("Relational:ViewSchema", null);

            // Create in the outer class ignores this return value. Callers that want further
            // metadata on the complex property can use it.
            return teilnahmezeitraum;
        }
    }
}
