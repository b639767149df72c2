/*
 * Describes the Praktika entity to EF Core's runtime model: its seventeen scalar properties, two
 * complex properties stored as columns of the same row, three indexes, four foreign keys and its
 * table mapping. Create registers the type and its columns and has to run before the
 * CreateForeignKey methods, which look up those properties by name and also need each principal
 * type to already have a key on ID. The two nested classes are called from Create and map an
 * Ereignis value and a ZeitraumType value onto prefixed columns of ZALLELIO.Praktika.
 * CreateAnnotations supplies the table mapping separately, so the type is only fully described
 * once all of these have run. Every reflection lookup uses a literal member name, so renaming a
 * member of Praktika, Ereignis or ZeitraumType without editing the matching string leaves that
 * lookup returning null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Collections.Generic;
using System.Reflection;
using Priletra.life.data.CompiledModels;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable warnings

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds no state: every member is static and works only on the RuntimeModel or
    /// RuntimeEntityType passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class PraktikaEntityType
    {
        /// <summary>
        /// Builds the Praktika entity type inside model and returns it. When baseEntityType is
        /// given, members such as ID come from that base type instead of being declared here, which
        /// is why ID appears only in CreateForeignKey3. The steps run in a fixed order: scalar
        /// properties first, then complex properties, then indexes, because AddIndex takes the
        /// property objects created above.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string and the CLR type must both denote Praktika. propertyCount 17 matches
            // the seventeen AddProperty calls below, complexPropertyCount 2 matches the two nested
            // Create calls and unnamedIndexCount 3 matches the three AddIndex calls, so adding or
            // removing one of these means updating the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Praktika",
                typeof(Priletra.life.data.EntityClasses.Praktika),
                baseEntityType,
                discriminatorValue: "Praktika",
                propertyCount: 17,
                complexPropertyCount: 2,
                navigationCount: 4,
                foreignKeyCount: 4,
                unnamedIndexCount: 3);

            // Each scalar property uses the same pattern: the public instance property declared on
            // Praktika itself (DeclaredOnly skips inherited ones) plus its auto-property backing
            // field, found by the fixed <Name>k__BackingField name. PreferField makes EF read and
            // write that field directly, bypassing the setter. Anbieter is an optional string
            // limited to 250 characters, never generated and saved again on every update.
            var anbieter = runtimeEntityType.AddProperty(
                "Anbieter",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Anbieter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Anbieter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250);
            // Strategy None tells the SQL Server provider not to treat the column as IDENTITY or
            // sequence-backed. Every property in this type repeats it, so all values come from the
            // application.
            anbieter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Arbeitszeit is configured like Anbieter: optional, at most 250 characters.
            var arbeitszeit = runtimeEntityType.AddProperty(
                "Arbeitszeit",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Arbeitszeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Arbeitszeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250);
            arbeitszeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Art is a non-nullable int, so no nullable flag is passed and its column is required.
            // Sentinel 0 is the value EF compares against to decide whether the property was set;
            // with ValueGenerated.Never, a 0 is simply stored as 0.
            var art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            art.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bemerkungen has no maxLength, so by SQL Server's default string mapping it becomes
            // an unbounded nvarchar(max) column, unlike the strings capped at 250.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Berufsfeld is int?, so an unset value is stored as NULL and null itself serves as
            // the unset marker.
            var berufsfeld = runtimeEntityType.AddProperty(
                "Berufsfeld",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Berufsfeld", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Berufsfeld>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            berufsfeld.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Betrag is a double?, as are BetragFaktor and BetragMaE, so on SQL Server these map
            // to nullable float columns holding binary floating-point values.
            var betrag = runtimeEntityType.AddProperty(
                "Betrag",
                typeof(double?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Betrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Betrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BetragEinheit is an optional int stored as NULL when not set.
            var betragEinheit = runtimeEntityType.AddProperty(
                "BetragEinheit",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("BetragEinheit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<BetragEinheit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            betragEinheit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BetragFaktor is configured like Betrag: optional and floating point.
            var betragFaktor = runtimeEntityType.AddProperty(
                "BetragFaktor",
                typeof(double?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("BetragFaktor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<BetragFaktor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            betragFaktor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The name BetragMaE must match the Praktika property exactly, including its case,
            // because GetProperty is case-sensitive with these binding flags.
            var betragMaE = runtimeEntityType.AddProperty(
                "BetragMaE",
                typeof(double?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("BetragMaE", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<BetragMaE>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            betragMaE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BetriebAnsprechpartnerID is the nullable foreign-key column that CreateForeignKey1
            // finds by name; being int?, it lets a Praktika exist without a contact person. The
            // first index below covers it.
            var betriebAnsprechpartnerID = runtimeEntityType.AddProperty(
                "BetriebAnsprechpartnerID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("BetriebAnsprechpartnerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<BetriebAnsprechpartnerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            betriebAnsprechpartnerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BetriebID is the nullable foreign-key column used by CreateForeignKey2 and covered
            // by the second index below.
            var betriebID = runtimeEntityType.AddProperty(
                "BetriebID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("BetriebID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<BetriebID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            betriebID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Beurteilung is optional and, with no maxLength, unbounded.
            var beurteilung = runtimeEntityType.AddProperty(
                "Beurteilung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Beurteilung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Beurteilung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            beurteilung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung is the only string here marked nullable: false, so its column is NOT
            // NULL and a Praktika with a null Bezeichnung cannot be stored. It is also limited to
            // 250 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Inhalte is optional and unbounded like Bemerkungen.
            var inhalte = runtimeEntityType.AddProperty(
                "Inhalte",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Inhalte", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Inhalte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            inhalte.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is an optional int stored as NULL when unset.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is a non-nullable int and the column of the required relationship
            // built in CreateForeignKey4, so every Praktika row has to point at a
            // Teilnahmeverlauf. Sentinel 0 means an unassigned key reads as 0.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Ziel is optional and capped at 250 characters, like Anbieter.
            var ziel = runtimeEntityType.AddProperty(
                "Ziel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Ziel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Ziel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250);
            ziel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalars and before the indexes. Each
            // nested Create attaches its property to runtimeEntityType and also returns it, so the
            // return values are not kept here.
            PraktikaEntityType.KooperationBetriebEreignisComplexProperty.Create(runtimeEntityType);
            PraktikaEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // One unnamed single-column index per foreign-key column, built from the property
            // objects created above. Each supports lookups from a principal to its Praktika rows.
            var index = runtimeEntityType.AddIndex(
                new[] { betriebAnsprechpartnerID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { betriebID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The returned type has properties and indexes but no foreign keys or table
            // annotations yet; those are added by the other static methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BetriebAnsprechpartnerID to the ID key of principalEntityType, which must already
        /// have a key on ID or FindKey finds none. unique false makes it one-to-many: a contact
        /// person can have many Praktika. ClientSetNull means that when the principal is deleted,
        /// EF sets this column to null only in Praktika entities it is tracking; the database
        /// constraint itself takes no action, so untracked rows still pointing at it block the
        /// delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetriebAnsprechpartnerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false);

            // onDependent true puts this reference navigation on Praktika. Its CLR type
            // KontakteAnsprechpartner must be the type that principalEntityType describes, since
            // the inverse below is looked up on that class.
            var betriebAnsprechpartner = declaringEntityType.AddNavigation("BetriebAnsprechpartner",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("BetriebAnsprechpartner", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<BetriebAnsprechpartner>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The inverse collection sits on KontakteAnsprechpartner, is typed List<Praktika> and
            // is filled through its backing field when related rows are loaded or fixed up.
            var praktika = principalEntityType.AddNavigation("Praktika",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Praktika>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("Praktika", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<Praktika>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, with BetriebID as the column and Kontakte as the
        /// principal: optional, one-to-many and ClientSetNull on delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetriebID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false);

            // Reference navigation from Praktika to its Kontakte principal, set through its
            // backing field.
            var betrieb = declaringEntityType.AddNavigation("Betrieb",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Betrieb", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Betrieb>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // Kontakte and KontakteAnsprechpartner both expose a collection named Praktika; each
            // is a separate navigation bound to its own foreign key, so a Praktika appears in the
            // list that matches the key it sets.
            var praktika = principalEntityType.AddNavigation("Praktika",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Praktika>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Kontakte).GetProperty("Praktika", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Kontakte).GetField("<Praktika>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Ties this type's ID to principalEntityType's ID one-to-one: unique and required, with
        /// Cascade, so deleting the principal row deletes the matching Praktika row. No navigation
        /// is added. Create never adds ID, so FindProperty must find it on a base type, which means
        /// baseEntityType has to be passed to Create first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// A required key from TeilnahmeverlaufID. Since unique is not set, one Teilnahmeverlauf
        /// can have many Praktika, which the List&lt;Praktika&gt; inverse below reflects. Cascade
        /// deletes those Praktika rows together with their Teilnahmeverlauf.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation from Praktika to its required Teilnahmeverlauf, written through
            // its backing field.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // Collection on Teilnahmeverlauf listing its Praktika, the inverse of the navigation
            // above.
            var praktika = principalEntityType.AddNavigation("Praktika",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Praktika>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Praktika", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Praktika>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping to an existing type. The null values for FunctionName,
        /// SqlQuery, ViewName and ViewSchema state that the type maps to none of these, only to a
        /// table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Both nested classes repeat this schema and the table name, so their columns land in
            // the same table; changing either here means changing both nested Create methods as
            // well.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table is ZALLELIO.Praktika, separate from the base type's table. Rows are joined to
            // the base type by the shared ID.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Praktika");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes the SQL Server provider save rows of this table without the OUTPUT
            // clause it otherwise adds to INSERT and UPDATE statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps Praktika's KooperationBetriebEreignis, an Ereignis, as a single, non-collection
        /// complex property: its three members become columns of the Praktika row itself, not a
        /// separate table.
        /// </summary>
        public static class KooperationBetriebEreignisComplexProperty
        {
            /// <summary>
            /// Registers the complex property on declaringType and fills its ComplexType with
            /// Datum, Erledigt and ID, matching propertyCount 3. PraktikaEntityType.Create calls it
            /// before adding indexes.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The model name joins the declaring entity, the property and the CLR type, so any
                // other Ereignis-typed property elsewhere gets its own distinct complex type.
                var kooperationBetriebEreignis = declaringType.AddComplexProperty(
                    "KooperationBetriebEreignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.Praktika.KooperationBetriebEreignis#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("KooperationBetriebEreignis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<KooperationBetriebEreignis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    collection: false,
                    propertyCount: 3);
                var complexType = kooperationBetriebEreignis.ComplexType;

                // Unlike Praktika, Ereignis uses named private fields such as _datum. EF writes
                // these fields directly when loading, so whatever logic the Datum setter holds
                // does not run during materialization.
                var datum = complexType.AddProperty(
                    "Datum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // The prefixed column names keep these three columns apart from Praktika's own
                // columns and from the Zeitraum columns in the same table.
                datum.AddAnnotation("Relational:ColumnName", "KooperationBetriebEreignisDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Erledigt is a non-nullable bool, so its column is NOT NULL and sentinel false
                // marks the unset value.
                var erledigt = complexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // Stored in column KooperationBetriebEreignisErledigt of the Praktika table.
                erledigt.AddAnnotation("Relational:ColumnName", "KooperationBetriebEreignisErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ID is a Guid? with fieldInfo null, so no field is mapped and, even under
                // PreferField, EF has to go through the property's accessors; Ereignis.ID
                // therefore needs a setter for loading to work. It is a plain value column, not a
                // key.
                var iD = complexType.AddProperty(
                    "ID",
                    typeof(Guid?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: null,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored as a nullable uniqueidentifier column named KooperationBetriebEreignisID.
                iD.AddAnnotation("Relational:ColumnName", "KooperationBetriebEreignisID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats its owner's table annotations so its columns are placed
                // in ZALLELIO.Praktika; these must stay in step with CreateAnnotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Praktika");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return kooperationBetriebEreignis;
            }
        }

        /// <summary>
        /// Maps Praktika's Zeitraum, a ZeitraumType, as a non-collection complex property whose two
        /// dates become columns ZeitraumVon and ZeitraumBis of the Praktika row.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Registers the Zeitraum property on declaringType with its two date members, matching
            /// propertyCount 2.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Praktika.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    typeof(Priletra.life.data.EntityClasses.Praktika).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.EntityClasses.Praktika).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    collection: false,
                    propertyCount: 2);
                // Properties are added to the ComplexType, not to the entity, so they do not count
                // toward the entity's propertyCount of 17.
                var complexType = zeitraum.ComplexType;

                // ZeitraumType backs its dates with the lower-case private fields bis and von,
                // which EF writes directly. Any setter logic is bypassed, and the model sets no
                // rule that Von precedes Bis; either date may be null on its own.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored in column ZeitraumBis of the Praktika table.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von is mapped the same way as Bis: a nullable date written through its field
                // von.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Stored in column ZeitraumVon of the Praktika table.
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table annotations as the owning type and the Ereignis complex type, keeping
                // both dates in ZALLELIO.Praktika.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Praktika");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property, which is already attached to declaringType by this
                // point.
                return zeitraum;
            }
        }
    }
}
