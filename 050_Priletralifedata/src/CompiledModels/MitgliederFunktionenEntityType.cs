/*
 * Describes to Entity Framework Core's runtime model how MitgliederFunktionen objects map onto the
 * QCLUB.MitgliederFunktionen table on SQL Server. Create registers the nine scalar properties and
 * the complex properties TechDaten and Zeitraum, whose members are flattened into extra columns of
 * the same table. It also sets up the identity primary key and two single-column indexes.
 * CreateForeignKey1 and CreateForeignKey2 then tie FunktionID to Funktionen and MitgliedID to
 * Mitglieder, with a navigation on each end, and CreateAnnotations records the table mapping.
 * Create has to run before either foreign-key method, because they look up properties by name that
 * only Create adds, and each principal type must already carry a key on its ID property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The class holds only static methods and keeps no state of its own, so all metadata lives in
    /// the RuntimeModel and RuntimeEntityType objects passed in by the caller.
    /// </summary>
    [EntityFrameworkInternal]
    public class MitgliederFunktionenEntityType
    {
        /// <summary>
        /// Builds the entity type and returns it, so the caller can later hand it to
        /// CreateForeignKey1, CreateForeignKey2 and CreateAnnotations. With baseEntityType left
        /// null, the type has no base in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts for properties (9), complex properties (2), foreign keys (2), unnamed
            // indexes (2) and keys (1) match the calls made in this class. When a property, index
            // or relationship is added or removed, these numbers need to be changed with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MitgliederFunktionen",
                typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen),
                baseEntityType,
                propertyCount: 9,
                complexPropertyCount: 2,
                navigationCount: 4,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is read and written through the auto-property's compiler-named backing field. The
            // DeclaredOnly binding flag finds members only if they are declared on
            // MitgliederFunktionen itself, not inherited. ValueGenerated.OnAdd together with
            // sentinel 0 means an ID of 0 counts as unset, so the database supplies the value on
            // insert. Throw makes EF reject any change to ID once the row is saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column. This is the only property here whose
            // strategy is not None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int with no value generation: EF writes whatever the object holds, and null
            // becomes NULL in the column.
            var aufgabegrund = runtimeEntityType.AddProperty(
                "Aufgabegrund",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Aufgabegrund", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Aufgabegrund>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            aufgabegrund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text. No maxLength is recorded here, unlike Funktionsname.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Bemerkungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional int like Aufgabegrund, written as set with no generated value.
            var einstiegsgrund = runtimeEntityType.AddProperty(
                "Einstiegsgrund",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Einstiegsgrund", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Einstiegsgrund>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            einstiegsgrund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int that serves as the foreign key to Funktionen in CreateForeignKey1.
            // Sentinel 0 marks it as unset, so a new row still holding 0 has no related Funktionen
            // chosen yet.
            var funktionID = runtimeEntityType.AddProperty(
                "FunktionID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("FunktionID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<FunktionID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            funktionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required text, limited to 500 characters. It is stored on this row in addition to
            // FunktionID, and nothing in this file keeps the two in step.
            var funktionsname = runtimeEntityType.AddProperty(
                "Funktionsname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Funktionsname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Funktionsname>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 500);
            funktionsname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int that serves as the foreign key to Mitglieder in CreateForeignKey2. It
            // has the same 0 sentinel as FunktionID.
            var mitgliedID = runtimeEntityType.AddProperty(
                "MitgliedID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("MitgliedID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<MitgliedID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            mitgliedID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional int, written as set.
            var rang = runtimeEntityType.AddProperty(
                "Rang",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Rang", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Rang>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            rang.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both complex properties are added before the key and indexes. Their members become
            // additional columns of this entity type rather than separate tables.
            TechDatenComplexProperty.Create(runtimeEntityType);
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key object has to exist before SetPrimaryKey can mark it primary. Both
            // principal-side lookups in the foreign-key methods rely on a key on a property named
            // ID existing in the same way on Funktionen and Mitglieder.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Two unnamed, non-unique indexes, one on FunktionID and one on MitgliedID. They
            // support lookups in both directions of the link, and a member may hold the same
            // function in several rows. The local variables are not used afterwards.
            var aTM_MitgliederFunktionen_FunktionID = runtimeEntityType.AddIndex(
                new[] { funktionID });

            var aTM_MitgliederFunktionen_MitgliedID = runtimeEntityType.AddIndex(
                new[] { mitgliedID });

            // Returns the type with its scalar and complex properties, key and indexes in place,
            // but with no foreign keys or navigations yet.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links FunktionID to the ID key of Funktionen and wires navigations on both ends.
        /// FindProperty and FindKey only succeed if Create has already run for this type and the
        /// Funktionen type already has its ID key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, no cascade is configured for the database. Deleting a Funktionen
            // row therefore does not remove its MitgliederFunktionen rows through this
            // relationship.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FunktionID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // onDependent true places the Funktion reference on MitgliederFunktionen itself. Each
            // row points to one Funktionen.
            var funktion = declaringEntityType.AddNavigation("Funktion",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Funktionen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Funktion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Funktion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse side is a List of MitgliederFunktionen on Funktionen under the name
            // Mitglieder. It is reached through that class's own backing field, which is why the
            // reflection here targets Funktionen instead of MitgliederFunktionen.
            var mitglieder = principalEntityType.AddNavigation("Mitglieder",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.MitgliederFunktionen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Funktionen).GetProperty("Mitglieder", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Funktionen).GetField("<Mitglieder>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The returned key lets the caller attach further metadata to the relationship if
            // needed.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, here from MitgliedID to the ID key of Mitglieder,
        /// again with ClientSetNull and no database cascade.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitgliedID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference from each MitgliederFunktionen row to its one Mitglieder.
            var mitglied = declaringEntityType.AddNavigation("Mitglied",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mitglieder),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Mitglied", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Mitglied>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection on Mitglieder, named Funktionen, holding that member's
            // MitgliederFunktionen rows. Together with the Mitglieder collection on Funktionen,
            // this class acts as the join row between the two types.
            var funktionen = principalEntityType.AddNavigation("Funktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.MitgliederFunktionen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mitglieder).GetProperty("Funktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mitglieder).GetField("<Funktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Records where the entity lives in the database. The null FunctionName, SqlQuery,
        /// ViewName and ViewSchema entries leave it mapped to the table alone, with no view,
        /// function or raw query behind it.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All columns, including the flattened TechDaten and Zeitraum ones, sit in the QCLUB
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MitgliederFunktionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // When false, the SQL Server provider does not put an OUTPUT clause in its INSERT and
            // UPDATE statements, and reads back the identity ID another way. SQL Server rejects a
            // plain OUTPUT clause on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds the TechDaten complex property to an entity type. Create is called once, from the
        /// outer Create.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Returns the complex property after all twelve members and the table annotations have
            /// been added to its complex type.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name containing '#' gives this complex type an identity tied to
                // MitgliederFunktionen.TechDaten. The same TechDatenType used on another entity
                // gets its own entry. propertyCount 12 matches the members added below.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.MitgliederFunktionen.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Members are added to the complex type, not to the entity, yet they end up as
                // columns of the entity's table.
                var complexType = complexProperty.ComplexType;

                // Unlike the entity's own properties, TechDatenType members are reached through
                // named private fields such as _archiviert. Renaming such a field breaks the
                // lookup, because GetField then returns null.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                // Each member gets an explicit column name made of the prefix TechDaten plus the
                // member name, so the flattened columns cannot collide with the entity's own
                // columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp that goes with the Archiviert flag. No rule here forces one
                // to be set when the other is.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user text, limited to 4 characters. All three user columns
                // (ArchiviertUser, GeaendertUser, GeloeschtUser) share that limit.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime. The sentinel is the default value, 1 January of year 1, so a
                // TechDaten whose ErstelltDatum was never set is recognised as holding no value.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only required user column. It is limited to 4 characters like the others, so
                // a longer value does not fit the column.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional change timestamp and user, both nullable. Rows that were never changed
                // keep NULL in both columns.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required flag with default false, with optional date and user columns following.
                // It sits beside Archiviert in the same column layout.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional text up to 50 characters, written to column TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional int, written to column TechDatenV5ID, with no value generation.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping, QCLUB.MitgliederFunktionen.
                // This keeps its columns in the same table instead of a table of their own.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCLUB");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "MitgliederFunktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return complexProperty;
            }
        }

        /// <summary>
        /// Adds the Zeitraum complex property. It is built the same way as
        /// TechDatenComplexProperty, but with two members.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches Bis and Von, added below.
                var complexProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.MitgliederFunktionen.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliederFunktionen).GetField("<Zeitraum>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var complexType = complexProperty.ComplexType;

                // Optional end date, reached through the lowercase field bis. The model does not
                // check whether Bis comes after Von, and either or both may be NULL.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional start date, reached through the field von and written to column
                // ZeitraumVon.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table mapping as the entity and the TechDaten complex type, so ZeitraumVon
                // and ZeitraumBis are columns of QCLUB.MitgliederFunktionen.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCLUB");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "MitgliederFunktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the finished Zeitraum complex property to the outer Create, which
                // ignores the value.
                return complexProperty;
            }
        }
    }
}
