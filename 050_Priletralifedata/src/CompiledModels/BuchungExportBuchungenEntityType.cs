/*
 * Builds Entity Framework Core's prebuilt runtime metadata for the BuchungExportBuchungen entity
 * so the model does not have to be discovered by convention at startup. Create registers the
 * entity type with its 15 properties, the primary key on ID and an index on StapelID.
 * CreateForeignKey1 links StapelID to the ID key of a principal type and adds the Stapel and
 * Buchungen navigations between the two classes. CreateAnnotations maps the type to the
 * QCASH.BuchungExportBuchungen table. Create must run on both entity types before
 * CreateForeignKey1, because that method looks up StapelID and the principal's ID key that Create
 * has already added.
 */
using System.Reflection;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// This attribute marks the class as Entity Framework Core internal API, so compiler warnings
    /// appear if application code calls these members directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class BuchungExportBuchungenEntityType
    {
        /// <summary>
        /// Returns the entity type after adding it to the model passed in. Relationships and table
        /// annotations are added later by the other two methods. baseEntityType stays null unless a
        /// caller passes one, which would make this type part of an inheritance hierarchy.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts tell the runtime model how much room to reserve, and they must match what
            // is added below. There are 15 properties, one key (ID), one unnamed index (StapelID),
            // and one foreign key with its navigation, which CreateForeignKey1 adds. If a property
            // is added or removed, propertyCount has to be changed with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BuchungExportBuchungen",
                typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen),
                baseEntityType,
                propertyCount: 15,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is registered with both the public property and the compiler's backing
            // field of the auto-property, and Entity Framework Core can then read and write the
            // field directly. DeclaredOnly means the property must be declared on
            // BuchungExportBuchungen itself. If it moves to a base class, or is given a
            // hand-written field, these lookups return null.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy makes SQL Server assign ID when the row is inserted.
            // With sentinel 0, a new entity whose ID is still 0 gets an assigned value, and a
            // nonzero ID is sent as given. Because afterSaveBehavior is Throw, changing ID on an
            // entity that is already saved makes SaveChanges throw.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable argument is given, so BUSchluessel is required and null is rejected.
            // maxLength 2 is mapping metadata, used for the column type and parameter size. Entity
            // Framework Core does not trim or reject longer strings itself.
            var bUSchluessel = runtimeEntityType.AddProperty(
                "BUSchluessel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("BUSchluessel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<BUSchluessel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 2);
            // The strategy None on this column and on every column below means the database
            // generates no value, so the application must supply one.
            bUSchluessel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Belegfeld1 and Belegfeld2 are optional (nullable: true) strings of at most 12
            // characters, and they are set up the same way.
            var belegfeld1 = runtimeEntityType.AddProperty(
                "Belegfeld1",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Belegfeld1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Belegfeld1>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 12);
            belegfeld1.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var belegfeld2 = runtimeEntityType.AddProperty(
                "Belegfeld2",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Belegfeld2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Belegfeld2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 12);
            belegfeld2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Buchungstext is optional, up to 30 characters.
            var buchungstext = runtimeEntityType.AddProperty(
                "Buchungstext",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Buchungstext", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Buchungstext>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 30);
            buchungstext.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Datum is a required string of at most 8 characters, not a date type. Entity
            // Framework Core stores whatever text the entity holds and does no date conversion or
            // checking.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Datum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Datum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 8);
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Gegenkonto and Konto are both required strings with a limit of 9 characters. Only
            // their property names differ.
            var gegenkonto = runtimeEntityType.AddProperty(
                "Gegenkonto",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Gegenkonto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Gegenkonto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 9);
            gegenkonto.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var konto = runtimeEntityType.AddProperty(
                "Konto",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Konto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Konto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 9);
            konto.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kostenstelle and the next property, Kostenträger, are optional strings of up to 10
            // characters.
            var kostenstelle = runtimeEntityType.AddProperty(
                "Kostenstelle",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Kostenstelle", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Kostenstelle>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 10);
            kostenstelle.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The property name contains the character ä, and the reflection lookups below use
            // that exact spelling. The local variable's spelling does not matter to Entity
            // Framework Core.
            var kostentraeger = runtimeEntityType.AddProperty(
                "Kostenträger",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Kostenträger", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Kostenträger>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 10);
            kostentraeger.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SHKennzeichnungen is required and limited to a single character.
            var sHKennzeichnungen = runtimeEntityType.AddProperty(
                "SHKennzeichnungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("SHKennzeichnungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<SHKennzeichnungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 1);
            sHKennzeichnungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Skonto is optional, up to 12 characters, and is stored as text.
            var skonto = runtimeEntityType.AddProperty(
                "Skonto",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Skonto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Skonto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 12);
            skonto.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StapelID is the foreign key column that CreateForeignKey1 finds by name. It is a
            // required int with sentinel 0 and is never generated, so the application or a tracked
            // Stapel navigation must set it before saving.
            var stapelID = runtimeEntityType.AddProperty(
                "StapelID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("StapelID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<StapelID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            stapelID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Umsatz is a required string of up to 14 characters. It is stored as text and is not
            // a numeric type.
            var umsatz = runtimeEntityType.AddProperty(
                "Umsatz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Umsatz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Umsatz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 14);
            umsatz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Waehrungskennung is required and limited to 3 characters. It is the last of the 15
            // properties counted in the AddEntityType call.
            var waehrungskennung = runtimeEntityType.AddProperty(
                "Waehrungskennung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Waehrungskennung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Waehrungskennung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 3);
            waehrungskennung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key contains only ID. CreateForeignKey1 does not use it, because there the
            // principal's ID key is looked up on the other entity type.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary is what lets Entity Framework Core track instances by ID and
            // use ID in UPDATE and DELETE statements.
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on StapelID is the one counted by unnamedIndexCount. It covers
            // the foreign key column, so queries that load a Stapel's rows by StapelID can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { stapelID });

            // When this returns, the type has properties and keys but no relationship and no table
            // mapping. Those come from CreateForeignKey1 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the only relationship of this type and returns it. declaringEntityType is the
        /// dependent side, which holds StapelID. principalEntityType must already have an ID
        /// property with a key on it, and the navigations below expect it to be the
        /// BuchungExportStapel type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key joins StapelID to the principal's ID key. Because required is true,
            // every row must point to an existing principal. With Cascade, deleting a principal
            // also deletes its dependent rows that are tracked, and the database constraint is
            // expected to remove the rest.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StapelID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Stapel is the reference from each row to its principal, and onDependent: true puts
            // it on the declaring side. Like the properties, it is bound to the public property
            // and its auto-property backing field.
            var stapel = declaringEntityType.AddNavigation("Stapel",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.BuchungExportStapel),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetProperty("Stapel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportBuchungen).GetField("<Stapel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Buchungen is the inverse collection on BuchungExportStapel, and its type is
            // List<BuchungExportBuchungen>. Adding a row to this list and saving sets that row's
            // StapelID from the principal. Removing a principal with loaded rows cascades to those
            // rows.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.BuchungExportBuchungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportStapel).GetProperty("Buchungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungExportStapel).GetField("<Buchungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The returned foreign key is the one that both navigations above point to, so the two
            // sides stay paired.
            return runtimeForeignKey;
        }
        /// <summary>
        /// Adds the relational annotations that map the entity to its table. It can run at any
        /// point after Create, since it only touches the entity type itself.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations (this line and the next ones) mean
            // the type is mapped only to a table. It is not mapped to a table-valued function, a
            // raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is in the QCASH schema rather than the default one. Together with the next
            // annotations this gives QCASH.BuchungExportBuchungen in the SQL Entity Framework Core
            // generates.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is set explicitly to BuchungExportBuchungen. Renaming the class
            // therefore does not change the table it reads from and writes to.
            runtimeEntityType.AddAnnotation("Relational:TableName", "BuchungExportBuchungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false stops the SQL Server provider from using an OUTPUT clause when
            // saving. The identity value for ID is then read back through a separate step of the
            // same command batch.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
