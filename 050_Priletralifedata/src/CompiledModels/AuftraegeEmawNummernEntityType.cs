/*
 * Describes to EF Core how AuftraegeEmawNummern maps onto table AuftraegeEmawNummern in schema
 * EMAW. The mapping covers seven scalar properties, an identity primary key, two indexes and two
 * foreign keys. It also covers three complex properties whose members, down to two nested levels,
 * become prefixed columns of the same row. Create builds the entity type, and each nested static
 * class builds one complex property and calls its own children before annotating itself.
 * CreateForeignKey1 and CreateForeignKey2 find properties and keys by name on both sides, so
 * Create must already have run for this type and for both principal types. CreateAnnotations adds
 * the table mapping to the type Create returns.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own, so everything it builds lives in
    /// the RuntimeModel and RuntimeEntityType objects passed in. The attribute ties the class to EF
    /// Core's internal API, whose members can change between EF Core releases.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftraegeEmawNummernEntityType
    {
        /// <summary>
        /// Registers the entity type and returns it. baseEntityType stays null when the type has no
        /// mapped base. The counts passed to AddEntityType match what this class adds. There are
        /// seven AddProperty calls here and three complex property calls. CreateForeignKey1 and
        /// CreateForeignKey2 add two navigations on this side and two foreign keys. There are two
        /// AddIndex calls and one AddKey. When a member is added or removed, the matching count has
        /// to change with it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The model name is the full CLR type name, and every complex type name built further
            // down starts with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeEmawNummern",
                typeof(AuftraegeEmawNummern),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 3,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID uses ValueGenerated.OnAdd with sentinel 0, so an entity whose ID still holds 0
            // counts as having no key yet and the database supplies one on insert. For example, a
            // new row with ID 0 is inserted and afterwards carries the identity value the server
            // assigned. afterSaveBehavior Throw makes SaveChanges fail if a stored entity's ID was
            // changed, instead of rewriting the key. The auto-property's backing field is named so
            // EF Core can set the value without going through the property.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The IdentityColumn strategy tells the SQL Server provider that ID is an IDENTITY
            // column, which is where the OnAdd value above comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID is the required foreign key of CreateForeignKey1 and is never generated.
            // Code must set it, or let EF Core take it from the Auftrag navigation when that
            // principal is tracked. Sentinel 0 marks the unset state.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<AuftragID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Strategy None keeps this int column from being treated as an identity or sequence
            // column. Every property in this file except ID carries the same annotation.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Löschgrund is a nullable string with no maxLength, so this model records no length
            // limit for its column.
            var löschgrund = runtimeEntityType.AddProperty(
                "Löschgrund",
                typeof(string),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("Löschgrund", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<Löschgrund>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            löschgrund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // QuellProvider is recorded with a 50-character limit. Nothing in this class shortens
            // or checks values; the limit only describes the column.
            var quellProvider = runtimeEntityType.AddProperty(
                "QuellProvider",
                typeof(string),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("QuellProvider", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<QuellProvider>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                valueGenerated: ValueGenerated.Never);
            quellProvider.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is a nullable int, so a row without a status reads back as null rather than
            // 0. StatusText is a separate nullable string, and nothing here ties the two together.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StatusText has no maxLength, so, like Löschgrund, no length limit is recorded for
            // it.
            var statusText = runtimeEntityType.AddProperty(
                "StatusText",
                typeof(string),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("StatusText", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<StatusText>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VerfahrenszweigNummer is the optional foreign key used by CreateForeignKey2, and
            // null means no Verfahrenszweig. Its values must equal a Nummer key value of the
            // principal, so those key values also have to fit in the two characters recorded here.
            var verfahrenszweigNummer = runtimeEntityType.AddProperty(
                "VerfahrenszweigNummer",
                typeof(string),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("VerfahrenszweigNummer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<VerfahrenszweigNummer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 2,
                valueGenerated: ValueGenerated.Never);
            verfahrenszweigNummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The three complex properties are added after the scalar ones. Each call builds its
            // complex type, its nested complex types and their columns, all mapped into this
            // entity's table. The complexPropertyCount of 3 above counts these calls.
            AuftraegeEmawNummernEntityType.MassnahmeComplexProperty.Create(runtimeEntityType);
            AuftraegeEmawNummernEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            AuftraegeEmawNummernEntityType.TraegerComplexProperty.Create(runtimeEntityType);

            // The key is built from the property object returned by the ID AddProperty call, so
            // that call has to come first. SetPrimaryKey then makes this single-column key the
            // primary key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on AuftragID, the column of CreateForeignKey1, so rows belonging to
            // one Auftrag can be found through an index. It again uses the property object from
            // above.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            // Second unnamed index, on VerfahrenszweigNummer, the column of CreateForeignKey2.
            // Together with the one above it matches unnamedIndexCount 2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { verfahrenszweigNummer });

            // Returns the finished entity type so the caller can pass it to the foreign key
            // methods and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragID to the ID key of the principal, whose CLR type the navigations give as
        /// Auftraege, and adds a navigation on each end. required true with Cascade means every row
        /// needs an Auftrag, and deleting an Auftrag also deletes its rows here. For example,
        /// deleting an Auftrag with three entries removes all three.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Both sides are resolved by name, so this type must have AuftragID and the principal
            // must already hold a key made of exactly its ID property.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts the Auftrag reference on AuftraegeEmawNummern, typed as
            // Auftraege and reached through its auto-property backing field.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<Auftrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The principal side gets the EmawNummern collection, declared as
            // List<AuftraegeEmawNummern>, holding every row whose AuftragID points at that
            // Auftrag. This navigation is added to the principal type, not to this one.
            var emawNummern = principalEntityType.AddNavigation("EmawNummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AuftraegeEmawNummern>),
                propertyInfo: typeof(Auftraege).GetProperty("EmawNummern", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<EmawNummern>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links VerfahrenszweigNummer to the Nummer key of the principal, whose CLR type the
        /// navigations give as Verfahrenszweige. Without required true the relationship is
        /// optional, which fits the nullable string column. ClientSetNull makes EF Core set
        /// VerfahrenszweigNummer to null on tracked rows when their Verfahrenszweig is deleted.
        /// Rows not loaded into the context are left to whatever rule the database itself has.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal key is looked up on Nummer, not on ID, so the principal type must
            // define a key on its Nummer property before this runs.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VerfahrenszweigNummer") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Nummer") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference on this type to the Verfahrenszweig; it stays null for rows whose
            // VerfahrenszweigNummer is null.
            var verfahrenszweig = declaringEntityType.AddNavigation("Verfahrenszweig",
                runtimeForeignKey,
                onDependent: true,
                typeof(Verfahrenszweige),
                propertyInfo: typeof(AuftraegeEmawNummern).GetProperty("Verfahrenszweig", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeEmawNummern).GetField("<Verfahrenszweig>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection on the principal listing every row that carries its Nummer, declared as
            // List<AuftraegeEmawNummern>.
            var auftraegeEmawNummern = principalEntityType.AddNavigation("AuftraegeEmawNummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AuftraegeEmawNummern>),
                propertyInfo: typeof(Verfahrenszweige).GetProperty("AuftraegeEmawNummern", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Verfahrenszweige).GetField("<AuftraegeEmawNummern>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type returned by Create to table AuftraegeEmawNummern in schema EMAW. The null
        /// function, SQL query, view and view schema entries mean rows are read from and written to
        /// that table only. The complex types repeat the same table entries, which keeps all their
        /// columns in this table's rows.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeEmawNummern");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider writes rows of this table
            // without an OUTPUT clause and reads generated values such as ID back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the Massnahme complex property. It has five scalar members and the nested
        /// Massnahmenummer, and all of them become Massnahme-prefixed columns of the entity's own
        /// table rather than a separate table.
        /// </summary>
        public static class MassnahmeComplexProperty
        {
            /// <summary>
            /// Takes the entity type and returns the complex property. The entity's Create calls it
            /// once.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type name joins the declaring path and the CLR type after '#', so
                // this use of MassnahmeTyp gets a name of its own. propertyCount 5 and
                // complexPropertyCount 1 match the five AddProperty calls and the one nested
                // Create below. Unlike the entity, MassnahmeTyp members are reached through
                // underscore-named fields such as _bezeichnung.
                var runtimeComplexType = declaringType.AddComplexProperty(
                    "Massnahme",
                    typeof(MassnahmeTyp),
                    "Priletra.life.data.EntityClasses.AuftraegeEmawNummern.Massnahme#MassnahmeTyp",
                    typeof(MassnahmeTyp),
                    typeof(AuftraegeEmawNummern).GetProperty("Massnahme", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(AuftraegeEmawNummern).GetField("<Massnahme>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 5,
                    complexPropertyCount: 1);

                // Members are added to the complex type, not to the complex property, and each
                // gets its column from a ColumnName annotation.
                var complexType = runtimeComplexType.ComplexType;
                var bezeichnung = complexType.AddProperty(
                    "Bezeichnung",
                    typeof(string),
                    typeof(MassnahmeTyp).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(MassnahmeTyp).GetField("_bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 64,
                    valueGenerated: ValueGenerated.Never);
                // Here Bezeichnung is a plain string column named MassnahmeBezeichnung. On
                // Traeger, Bezeichnung is itself a complex type with its own columns, and the
                // explicit names keep the two apart in one table.
                bezeichnung.AddAnnotation("Relational:ColumnName", "MassnahmeBezeichnung");
                bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // TraegerTyp also has a CoSachID. The two are stored in MassnahmeCoSachID and
                // TraegerCoSachID, so they are independent values in the same row. A null Guid
                // means unset.
                var coSachID = complexType.AddProperty(
                    "CoSachID",
                    typeof(Guid?),
                    typeof(MassnahmeTyp).GetProperty("CoSachID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(MassnahmeTyp).GetField("_coSachID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                coSachID.AddAnnotation("Relational:ColumnName", "MassnahmeCoSachID");
                coSachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // LosLfdNr and LosNr below are both nullable ints with separate columns, and
                // nothing here enforces any link between them.
                var losLfdNr = complexType.AddProperty(
                    "LosLfdNr",
                    typeof(int?),
                    typeof(MassnahmeTyp).GetProperty("LosLfdNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(MassnahmeTyp).GetField("_losLfdNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                losLfdNr.AddAnnotation("Relational:ColumnName", "MassnahmeLosLfdNr");
                losLfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var losNr = complexType.AddProperty(
                    "LosNr",
                    typeof(int?),
                    typeof(MassnahmeTyp).GetProperty("LosNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(MassnahmeTyp).GetField("_losNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                losNr.AddAnnotation("Relational:ColumnName", "MassnahmeLosNr");
                losNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // VergabeNr is recorded with a 30-character limit and, like the other strings
                // here, may be null.
                var vergabeNr = complexType.AddProperty(
                    "VergabeNr",
                    typeof(string),
                    typeof(MassnahmeTyp).GetProperty("VergabeNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(MassnahmeTyp).GetField("_vergabeNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 30,
                    valueGenerated: ValueGenerated.Never);
                vergabeNr.AddAnnotation("Relational:ColumnName", "MassnahmeVergabeNr");
                vergabeNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The nested Massnahmenummer receives the complex type, not the entity type, and
                // is added after Massnahme's five properties and before its table annotations.
                AuftraegeEmawNummernEntityType.MassnahmeComplexProperty.MassnahmenummerComplexProperty.Create(complexType);

                // Same schema and table as the entity, so these columns sit in the entity's row.
                // The null entries match CreateAnnotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AuftraegeEmawNummern");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexType;
            }

            /// <summary>
            /// Builds Massnahmenummer, an MRF member of MassnahmeTyp with four nullable int parts.
            /// </summary>
            public static class MassnahmenummerComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The name goes one level deeper than its parent,
                    // Massnahme#MassnahmeTyp.Massnahmenummer#MRF. propertyCount 4 matches the four
                    // AddProperty calls.
                    var runtimeComplexType = declaringType.AddComplexProperty(
                        "Massnahmenummer",
                        typeof(MRF),
                        "Priletra.life.data.EntityClasses.AuftraegeEmawNummern.Massnahme#MassnahmeTyp.Massnahmenummer#MRF",
                        typeof(MRF),
                        typeof(MassnahmeTyp).GetProperty("Massnahmenummer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(MassnahmeTyp).GetField("_massnahmenummer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 4);

                    var complexType = runtimeComplexType.ComplexType;
                    // AANr is registered without a field, unlike Jahr, LfdNr and Quelle, so EF
                    // Core reads and writes it through the AANr property itself. Its column skips
                    // the middle level: MassnahmeAANr, not MassnahmeMassnahmenummerAANr.
                    var aANr = complexType.AddProperty(
                        "AANr",
                        typeof(int?),
                        typeof(MRF).GetProperty("AANr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        valueGenerated: ValueGenerated.Never);
                    aANr.AddAnnotation("Relational:ColumnName", "MassnahmeAANr");
                    aANr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Jahr is a nullable int stored as MassnahmeJahr. It has no counterpart in the
                    // Traeger number, which has only three parts.
                    var jahr = complexType.AddProperty(
                        "Jahr",
                        typeof(int?),
                        typeof(MRF).GetProperty("Jahr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(MRF).GetField("_jahr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        valueGenerated: ValueGenerated.Never);
                    jahr.AddAnnotation("Relational:ColumnName", "MassnahmeJahr");
                    jahr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // LfdNr goes to MassnahmeLfdNr. The TRF member of the same name goes to
                    // TraegerTraegernummerLfdNr, so the two never share a column.
                    var lfdNr = complexType.AddProperty(
                        "LfdNr",
                        typeof(int?),
                        typeof(MRF).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(MRF).GetField("_lfdNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        valueGenerated: ValueGenerated.Never);
                    lfdNr.AddAnnotation("Relational:ColumnName", "MassnahmeLfdNr");
                    lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Quelle is a nullable int in column MassnahmeQuelle, reached through the
                    // _quelle field.
                    var quelle = complexType.AddProperty(
                        "Quelle",
                        typeof(int?),
                        typeof(MRF).GetProperty("Quelle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(MRF).GetField("_quelle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        valueGenerated: ValueGenerated.Never);
                    quelle.AddAnnotation("Relational:ColumnName", "MassnahmeQuelle");
                    quelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Same table annotations as the parent, so the four MRF columns also live in
                    // the entity's row.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "EMAW");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "AuftraegeEmawNummern");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return runtimeComplexType;
                }
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property: twelve flat columns prefixed TechDaten, with no
        /// nested complex members.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. No
                // complexPropertyCount is passed, since nothing nested is added.
                var runtimeComplexType = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.AuftraegeEmawNummern.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    typeof(AuftraegeEmawNummern).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(AuftraegeEmawNummern).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                var complexType = runtimeComplexType.ComplexType;
                // Archiviert is a non-nullable bool. Sentinel false is the CLR default, so false
                // and "not set" look the same to EF Core.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime and may be null even when Archiviert is
                // true; no rule here ties them together.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is recorded with a 4-character limit, the same as the other user
                // columns. For example, a five-character value is longer than the recorded size.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is DateTime's default
                // value, so an unset value is recognised by matching that default.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only user column not marked nullable, so it maps to a
                // required string column, still limited to four characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both nullable, so a row that was never
                // changed can leave both empty.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false, set up the same way as
                // Archiviert.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum and GeloeschtUser are nullable. Nothing here checks them against
                // Geloescht or against the entity's Löschgrund.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is limited to 50 characters, and V5ID below is a nullable int; each
                // gets its own TechDaten-prefixed column.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    valueGenerated: ValueGenerated.Never);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table annotations as the entity, which places all twelve columns in its
                // row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AuftraegeEmawNummern");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexType;
            }
        }

        /// <summary>
        /// Builds the Traeger complex property. It has one scalar, CoSachID, and two nested complex
        /// members, Bezeichnung and Traegernummer, all stored as Traeger-prefixed columns.
        /// </summary>
        public static class TraegerComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 1 and complexPropertyCount 2 match the single AddProperty and the
                // two nested Create calls below.
                var runtimeComplexType = declaringType.AddComplexProperty(
                    "Traeger",
                    typeof(TraegerTyp),
                    "Priletra.life.data.EntityClasses.AuftraegeEmawNummern.Traeger#TraegerTyp",
                    typeof(TraegerTyp),
                    typeof(AuftraegeEmawNummern).GetProperty("Traeger", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(AuftraegeEmawNummern).GetField("<Traeger>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 1,
                    complexPropertyCount: 2);

                var complexType = runtimeComplexType.ComplexType;
                var coSachID = complexType.AddProperty(
                    "CoSachID",
                    typeof(Guid?),
                    typeof(TraegerTyp).GetProperty("CoSachID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TraegerTyp).GetField("_coSachID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                // The column name TraegerCoSachID keeps this Guid apart from MassnahmeCoSachID in
                // the same table.
                coSachID.AddAnnotation("Relational:ColumnName", "TraegerCoSachID");
                coSachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Both children receive Traeger's complex type, and their column names keep both
                // levels of the path.
                AuftraegeEmawNummernEntityType.TraegerComplexProperty.BezeichnungComplexProperty.Create(complexType);
                AuftraegeEmawNummernEntityType.TraegerComplexProperty.TraegernummerComplexProperty.Create(complexType);

                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AuftraegeEmawNummern");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexType;
            }

            /// <summary>
            /// Builds Traeger's Bezeichnung, a BezeichnungTyp with Name and Zusatz, each nullable
            /// and limited to 64 characters.
            /// </summary>
            public static class BezeichnungComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The name carries the path Traeger#TraegerTyp.Bezeichnung#BezeichnungTyp, and
                    // propertyCount 2 matches Name and Zusatz.
                    var runtimeComplexType = declaringType.AddComplexProperty(
                        "Bezeichnung",
                        typeof(BezeichnungTyp),
                        "Priletra.life.data.EntityClasses.AuftraegeEmawNummern.Traeger#TraegerTyp.Bezeichnung#BezeichnungTyp",
                        typeof(BezeichnungTyp),
                        typeof(TraegerTyp).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(TraegerTyp).GetField("_bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 2);

                    var complexType = runtimeComplexType.ComplexType;
                    var name = complexType.AddProperty(
                        "Name",
                        typeof(string),
                        typeof(BezeichnungTyp).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(BezeichnungTyp).GetField("_name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 64,
                        valueGenerated: ValueGenerated.Never);
                    // Name becomes TraegerBezeichnungName, with both levels kept, unlike the
                    // Massnahmenummer columns.
                    name.AddAnnotation("Relational:ColumnName", "TraegerBezeichnungName");
                    name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var zusatz = complexType.AddProperty(
                        "Zusatz",
                        typeof(string),
                        typeof(BezeichnungTyp).GetProperty("Zusatz", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(BezeichnungTyp).GetField("_zusatz", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 64,
                        valueGenerated: ValueGenerated.Never);
                    // Zusatz becomes TraegerBezeichnungZusatz, next to Name in the same row.
                    zusatz.AddAnnotation("Relational:ColumnName", "TraegerBezeichnungZusatz");
                    zusatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "EMAW");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "AuftraegeEmawNummern");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return runtimeComplexType;
                }
            }

            /// <summary>
            /// Builds Traegernummer, a TRF with three nullable int parts: AANr, LfdNr and Quelle.
            /// Unlike MRF, it has no Jahr.
            /// </summary>
            public static class TraegernummerComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // propertyCount 3 matches the three AddProperty calls, and the name extends
                    // the Traeger path with Traegernummer#TRF.
                    var runtimeComplexType = declaringType.AddComplexProperty(
                        "Traegernummer",
                        typeof(TRF),
                        "Priletra.life.data.EntityClasses.AuftraegeEmawNummern.Traeger#TraegerTyp.Traegernummer#TRF",
                        typeof(TRF),
                        typeof(TraegerTyp).GetProperty("Traegernummer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(TraegerTyp).GetField("_traegernummer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 3);

                    var complexType = runtimeComplexType.ComplexType;
                    // As with MRF, AANr has no field and is accessed through the TRF property. Its
                    // column keeps every level: TraegerTraegernummerAANr.
                    var aANr = complexType.AddProperty(
                        "AANr",
                        typeof(int?),
                        typeof(TRF).GetProperty("AANr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        valueGenerated: ValueGenerated.Never);
                    aANr.AddAnnotation("Relational:ColumnName", "TraegerTraegernummerAANr");
                    aANr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var lfdNr = complexType.AddProperty(
                        "LfdNr",
                        typeof(int?),
                        typeof(TRF).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(TRF).GetField("_lfdNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        valueGenerated: ValueGenerated.Never);
                    lfdNr.AddAnnotation("Relational:ColumnName", "TraegerTraegernummerLfdNr");
                    lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var quelle = complexType.AddProperty(
                        "Quelle",
                        typeof(int?),
                        typeof(TRF).GetProperty("Quelle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        typeof(TRF).GetField("_quelle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        valueGenerated: ValueGenerated.Never);
                    quelle.AddAnnotation("Relational:ColumnName", "TraegerTraegernummerQuelle");
                    quelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Same table annotations as every other complex type here, so all Traeger
                    // columns sit in the entity's row.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "EMAW");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "AuftraegeEmawNummern");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return runtimeComplexType;
                }
            }
        }
    }
}
