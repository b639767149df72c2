/*
 * Describes the BerichtshefteEinträgeTexte entity to EF Core's runtime model: ten scalar
 * properties, a TechDaten complex property with twelve columns of its own, a primary key on ID,
 * three indexes and three foreign keys, all mapped to one SQL Server table. Create builds the
 * entity type with its properties, key and indexes. CreateForeignKey1 to 3 then link it to
 * BerichtshefteEinträge, BausteineTnAbschnitte and LehrpläneInhalte. They find properties by name,
 * so Create must already have run on this type and each principal must already have its key on ID.
 * CreateAnnotations supplies the table, and the nested TechDatenComplexProperty puts the complex
 * type's columns into that same table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static builders for one entity type. Their call order matters: Create first, then the
    /// foreign-key methods, because those look up properties such as "EintragID" that only exist
    /// once Create has added them.
    /// </summary>
    [EntityFrameworkInternal]
    public class BerichtshefteEinträgeTexteEntityType
    {
        /// <summary>
        /// Adds the entity type to the given model and returns it, so the caller can pass it to the
        /// foreign-key and annotation methods. A null baseEntityType means the type has no base
        /// type in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what the rest of this file adds: ten scalar properties, one complex
            // property, three navigations on this side, three foreign keys, three unnamed indexes
            // and one key. Change them together with any member that is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BerichtshefteEinträgeTexte",
                typeof(BerichtshefteEinträgeTexte),
                baseEntityType,
                propertyCount: 10,
                complexPropertyCount: 1,
                navigationCount: 3,
                servicePropertyCount: 0,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // Both the property and its compiler backing field are looked up with DeclaredOnly, so
            // they must be declared on BerichtshefteEinträgeTexte itself and not inherited. With
            // sentinel 0 and OnAdd, a new entity whose ID is still 0 lets the database assign the
            // value. Throw makes any change to ID after saving an error.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server produce the ID on insert, which is why the key is
            // never set in code.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int, so a text can leave this value out. The null sentinel means only null
            // counts as unset.
            var abweichenderAnwesenheitstyp = runtimeEntityType.AddProperty(
                "AbweichenderAnwesenheitstyp",
                typeof(int?),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("AbweichenderAnwesenheitstyp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<AbweichenderAnwesenheitstyp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // None tells SQL Server to generate nothing for this column. Every non-key property in
            // this file carries the same annotation, including the TechDaten columns.
            abweichenderAnwesenheitstyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with no maxLength, so the model sets no length limit on this column.
            var anmerkungenBetreuer = runtimeEntityType.AddProperty(
                "AnmerkungenBetreuer",
                typeof(string),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("AnmerkungenBetreuer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<AnmerkungenBetreuer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            anmerkungenBetreuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key to BerichtshefteEinträge, linked in CreateForeignKey1. Never
            // means EF Core does not generate it, so the caller must set it or attach the Eintrag
            // navigation. A value of 0 counts as unset.
            var eintragID = runtimeEntityType.AddProperty(
                "EintragID",
                typeof(int),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("EintragID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<EintragID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            eintragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to BausteineTnAbschnitte, linked in CreateForeignKey2. It is
            // optional because the property is nullable.
            var individufenveRixbschnittID = runtimeEntityType.AddProperty(
                "IndividufenveRixbschnittID",
                typeof(int?),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("IndividufenveRixbschnittID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<IndividufenveRixbschnittID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            individufenveRixbschnittID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, unlike the other strings here, so Inhalt is modelled
            // as a required column.
            var inhalt = runtimeEntityType.AddProperty(
                "Inhalt",
                typeof(string),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("Inhalt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<Inhalt>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null);
            inhalt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional curriculum section; together with IndividufenveRixbschnittID a text can point
            // to either, both or neither, the model enforces no exclusivity.
            var lehrplanabschnittID = runtimeEntityType.AddProperty(
                "LehrplanabschnittID",
                typeof(int?),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("LehrplanabschnittID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<LehrplanabschnittID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // The property is named LehrplanabschnittID, but its column is LehrplaneabschnittID,
            // with an extra e. Queries and migrations use the column name, so renaming the
            // property alone leaves the column as it is.
            lehrplanabschnittID.AddAnnotation("Relational:ColumnName", "LehrplaneabschnittID");
            lehrplanabschnittID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int. With sentinel 0 and no value generation, 0 is simply the stored
            // default when nothing else is set.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Zeit is a nullable double and ZeitEinheit a nullable int. The model does not require
            // that both are set together, so either can be null on its own.
            var zeit = runtimeEntityType.AddProperty(
                "Zeit",
                typeof(double?),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("Zeit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<Zeit>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            zeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zeitEinheit = runtimeEntityType.AddProperty(
                "ZeitEinheit",
                typeof(int?),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("ZeitEinheit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<ZeitEinheit>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            zeitEinheit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten before the key and indexes. Its twelve columns are stored in this
            // entity's own table, not in a separate one.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The single key, on ID, is the one the three foreign keys of other types would
            // reference when they use BerichtshefteEinträgeTexte as principal.
            runtimeEntityType.SetPrimaryKey(runtimeEntityType.AddKey(
                new[] { iD }));

            // Unnamed index over EintragID, the column that joins texts to their entry.
            var iX_LehrplaneinhaltID = runtimeEntityType.AddIndex(
                new[] { eintragID });

            // Unnamed index over the optional IndividufenveRixbschnittID foreign key.
            var iX_NichtlehrplanAbschnittID = runtimeEntityType.AddIndex(
                new[] { individufenveRixbschnittID });

            // Unnamed index over LehrplanabschnittID, which is stored in the LehrplaneabschnittID
            // column set above.
            var iX_LehrplaneabschnittID = runtimeEntityType.AddIndex(
                new[] { lehrplanabschnittID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links each text to its owning BerichtshefteEinträge row through EintragID and adds
        /// navigations on both ends. The principal must already have a key on its ID property,
        /// because FindKey looks that key up.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true together with Cascade means every text needs an entry. Deleting an
            // entry also deletes its texts; for example, removing an entry with three texts
            // removes four rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EintragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side, so text.Eintrag gives the owning entry.
            var eintrag = declaringEntityType.AddNavigation("Eintrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(BerichtshefteEinträge),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("Eintrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<Eintrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal, typed List of BerichtshefteEinträgeTexte. EF
            // Core fills and fixes up this list as texts with a matching EintragID are tracked.
            var texte = principalEntityType.AddNavigation("Texte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BerichtshefteEinträgeTexte>),
                propertyInfo: typeof(BerichtshefteEinträge).GetProperty("Texte", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträge).GetField("<Texte>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from IndividufenveRixbschnittID to the ID key of BausteineTnAbschnitte. No
        /// delete behaviour or required flag is passed, so the library defaults apply, unlike the
        /// cascade in CreateForeignKey1.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because the foreign-key property is a nullable int, a text with null here has no
            // related BausteineTnAbschnitte row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("IndividufenveRixbschnittID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Reference navigation from a text to its BausteineTnAbschnitte row.
            var individufenveRixbschnitt = declaringEntityType.AddNavigation("IndividufenveRixbschnitt",
                runtimeForeignKey,
                onDependent: true,
                typeof(BausteineTnAbschnitte),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("IndividufenveRixbschnitt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<IndividufenveRixbschnitt>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on BausteineTnAbschnitte. LehrpläneInhalte uses the same
            // navigation name in CreateForeignKey3; this is allowed because they are on different
            // principal types.
            var berichtshefteEinträgeTexte = principalEntityType.AddNavigation("BerichtshefteEinträgeTexte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BerichtshefteEinträgeTexte>),
                propertyInfo: typeof(BausteineTnAbschnitte).GetProperty("BerichtshefteEinträgeTexte", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BausteineTnAbschnitte).GetField("<BerichtshefteEinträgeTexte>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from LehrplanabschnittID to the ID key of LehrpläneInhalte. It has the
        /// same shape as CreateForeignKey2, with library-default delete behaviour.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The property is found by its property name, not by the LehrplaneabschnittID column
            // name, so the lookup must use the spelling from Create.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrplanabschnittID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Reference navigation from a text to its curriculum section.
            var lehrplanabschnitt = declaringEntityType.AddNavigation("Lehrplanabschnitt",
                runtimeForeignKey,
                onDependent: true,
                typeof(LehrpläneInhalte),
                propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("Lehrplanabschnitt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<Lehrplanabschnitt>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on LehrpläneInhalte, typed List of BerichtshefteEinträgeTexte.
            var berichtshefteEinträgeTexte = principalEntityType.AddNavigation("BerichtshefteEinträgeTexte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BerichtshefteEinträgeTexte>),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("BerichtshefteEinträgeTexte", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<BerichtshefteEinträgeTexte>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity as annotations. It is separate from Create and
        /// relies only on the entity type already existing.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view and view schema annotations leave the entity mapped
            // to the table alone.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table sits in the QNOTE schema, not the default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QNOTE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The same table name is repeated on the TechDaten complex type, so both must be kept
            // in step or the complex columns would map elsewhere.
            runtimeEntityType.AddAnnotation("Relational:TableName", "BerichtshefteEinträgeTexte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False turns off the SQL Server OUTPUT clause when saving, so EF Core reads generated
            // values such as the identity ID back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property and its twelve scalar members for the entity type
        /// passed in.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Called from Create with the entity type being built. It returns the complex
            /// property, although Create does not use that return value.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The type name joins the entity, the property and the complex type, so that this
                // use of TechDatenType has its own name in the model. propertyCount 12 matches the
                // properties added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.BerichtshefteEinträgeTexte.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(BerichtshefteEinträgeTexte).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(BerichtshefteEinträgeTexte).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // All columns below are added to the complex type, not to the entity directly.
                // Each one still gets a TechDaten-prefixed column in the entity's table.
                var runtimeType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType members are bound to explicit
                // underscore fields, so EF Core reads and writes those fields by name. Renaming a
                // field breaks this lookup.
                var archiviert = runtimeType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // The TechDaten prefix keeps these column names apart from the entity's own
                // columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date paired with Archiviert. The model does not require it to be set
                // when Archiviert is true.
                var archiviertDatum = runtimeType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // User strings in this type allow at most four characters, so a five-character
                // value does not fit the column.
                var archiviertUser = runtimeType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The sentinel is default(DateTime), so an unset creation date is treated as
                // missing. This property is not nullable, unlike the other dates.
                var erstelltDatum = runtimeType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required, with at most four characters, because no nullable argument is passed
                // here, unlike the other user columns.
                var erstelltUser = runtimeType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    sentinel: null);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date, so a row that has never been changed can leave it empty.
                var geaendertDatum = runtimeType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable user of at most four characters, matching ArchiviertUser and
                // GeloeschtUser.
                var geaendertUser = runtimeType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with sentinel false. No query filter on it is set in this
                // model code.
                var geloescht = runtimeType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date paired with Geloescht, with no rule tying the two together.
                var geloeschtDatum = runtimeType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string of at most fifty characters, longer than the four allowed for
                // user columns.
                var v5DbName = runtimeType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    sentinel: null);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int stored in TechDatenV5ID. No key, index or foreign key uses it here.
                var v5ID = runtimeType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    sentinel: null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These mirror the entity's annotations in CreateAnnotations: schema QNOTE, table
                // BerichtshefteEinträgeTexte, and no function, query or view. That keeps the
                // complex columns in the entity's table.
                runtimeType.AddAnnotation("Relational:FunctionName", null);
                runtimeType.AddAnnotation("Relational:Schema", "QNOTE");
                runtimeType.AddAnnotation("Relational:SqlQuery", null);
                runtimeType.AddAnnotation("Relational:TableName", "BerichtshefteEinträgeTexte");
                runtimeType.AddAnnotation("Relational:ViewName", null);
                runtimeType.AddAnnotation("Relational:ViewSchema", null);

                // Returned for callers that want the complex property; the entity type already
                // holds it after AddComplexProperty.
                return runtimeComplexProperty;
            }
        }
    }
}
