#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as using EF Core internal API surface, so EF's internal-usage analyzer does
    /// not flag it.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class UnterrichteKlassenbuchAnwesenheitenEntityType
    {
        /// <summary>
        /// Returns the new RuntimeEntityType after adding it to the model passed in. baseEntityType
        /// defaults to null, which registers the entity as a root type with no inheritance parent.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's member collections up front and match what is added in
            // this file: 7 scalar properties (ID, Bemerkungen, KlassenbuchID, Status, TnRegID,
            // Verlängerungszeit, Verspätungszeit), 1 complex property (TechDaten), 1 key, 2
            // indexes, and the 2 foreign keys and 2 dependent-side navigations added later by
            // CreateForeignKey1 and CreateForeignKey2. Adding or removing a member below means
            // updating the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten",
                typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is generated by the database on insert. Sentinel 0 marks the unset value, so a
            // new entity whose ID is still 0 is inserted without an ID, and any non-zero value is
            // treated as already set. With afterSaveBehavior Throw, changing ID on an entity that
            // has already been saved raises an exception instead of issuing an update.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is where the OnAdd value comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Bemerkungen is the only scalar string and is optional. PreferField makes EF read and
            // write the auto-property's backing field directly, bypassing the property accessors.
            // If the property is renamed or turned into a full property, the backing-field lookup
            // by name finds nothing.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("Bemerkungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<Bemerkungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // The None strategy keeps SQL Server from treating this column as an identity or
            // sequence. The same annotation is repeated on every non-key property below.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KlassenbuchID is the non-nullable foreign-key column to UnterrichteKlassenbuch,
            // wired up in CreateForeignKey1. Sentinel 0 means a new row with KlassenbuchID 0
            // counts as not yet pointing at a class book.
            var klassenbuchID = runtimeEntityType.AddProperty(
                "KlassenbuchID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("KlassenbuchID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<KlassenbuchID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            klassenbuchID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is a required int. The meaning of its values is not defined here; EF only
            // stores the number, with 0 as the sentinel.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("Status", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<Status>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TnRegID is the non-nullable foreign-key column to UnterrichteTnReg, wired up in
            // CreateForeignKey2.
            var tnRegID = runtimeEntityType.AddProperty(
                "TnRegID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("TnRegID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<TnRegID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            tnRegID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Verlängerungszeit is an optional int?, so null and 0 are distinct stored values.
            // PreferField keeps access on the backing field, as with Bemerkungen.
            var verlängerungszeit = runtimeEntityType.AddProperty(
                "Verlängerungszeit",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("Verlängerungszeit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<Verlängerungszeit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            verlängerungszeit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Verspätungszeit is an optional int? as well. A null value is stored as NULL rather
            // than as 0.
            var verspätungszeit = runtimeEntityType.AddProperty(
                "Verspätungszeit",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("Verspätungszeit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<Verspätungszeit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            verspätungszeit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property. Its columns live in this same table, so this
            // call has to happen while the entity type is being built, before the method returns
            // it.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is the single ID column. The foreign-key methods find this key on
            // the principal types with FindKey on ID, so every principal needs a matching
            // single-column ID key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Registering the key alone does not make it primary. SetPrimaryKey does, and that is
            // what EF uses for identity tracking.
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on KlassenbuchID speeds up loading all attendance rows of one class
            // book and checking the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { klassenbuchID });

            // A second unnamed index on TnRegID serves the same purpose for the TnReg
            // relationship.
            var index0 = runtimeEntityType.AddIndex(
                new[] { tnRegID });

            // The caller receives this instance so it can pass it to the foreign-key methods and
            // to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each attendance row to its UnterrichteKlassenbuch and returns the foreign key.
        /// declaringEntityType must be this entity and principalEntityType the class-book entity,
        /// both already built by their Create methods.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The foreign key is required, so KlassenbuchID must always reference an existing
            // class-book ID. With Cascade, deleting a class book also deletes its attendance rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KlassenbuchID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Adds the reference navigation Klassenbuch on the dependent side (onDependent true),
            // so an attendance row exposes its class book. The binding flags include NonPublic
            // here, so the navigation property may be non-public.
            var klassenbuch = declaringEntityType.AddNavigation("Klassenbuch",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuch),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("Klassenbuch", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<Klassenbuch>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Adds the inverse collection Anwesenheiten on UnterrichteKlassenbuch (onDependent
            // false). It is typed as List of attendance rows, and EF fills it through the backing
            // field of that principal's auto-property.
            var anwesenheiten = principalEntityType.AddNavigation("Anwesenheiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Anwesenheiten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Anwesenheiten>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));
            // Returns the foreign key so the caller can attach further annotations or keep a
            // reference to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for the relationship from TnRegID to
        /// UnterrichteTnReg. principalEntityType must be the TnReg entity.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // This key is also required, but uses Restrict. Deleting a TnReg that still has
            // attendance rows is refused, and the rows are never removed along with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TnRegID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: true);

            // Adds the reference navigation TnReg on the attendance entity, pointing at its
            // participant registration.
            var tnReg = declaringEntityType.AddNavigation("TnReg",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.UnterrichteTnReg),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("TnReg", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<TnReg>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // UnterrichteTnReg also has a collection named Anwesenheiten. It is a separate
            // navigation from the one on UnterrichteKlassenbuch, tied to this foreign key.
            var anwesenheiten = principalEntityType.AddNavigation("Anwesenheiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteTnReg).GetProperty("Anwesenheiten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteTnReg).GetField("<Anwesenheiten>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));
            // Returns the TnReg foreign key, mirroring CreateForeignKey1.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the entity. This must be called with the same
        /// RuntimeEntityType returned by Create.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema and not in the default schema. The TechDaten
            // complex type repeats the same schema and table name further down, so both must be
            // changed together.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            // Null SqlQuery and null view annotations mean the entity maps to a plain table, not
            // to a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity name. The TechDaten complex type declares the same
            // table below, which is why its columns land in this table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "UnterrichteKlassenbuchAnwesenheiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the OUTPUT clause EF normally uses on SQL Server to read back generated
            // values. The identity ID is therefore fetched by a different statement after each
            // insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the mapping of the TechDaten value object. That object holds twelve bookkeeping
        /// columns (archive, create, change and delete stamps plus two V5 fields) that are stored
        /// inline in the attendance table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Called only from Create. It returns the complex property after adding all its
            /// members, so the twelve properties exist before the entity's key and indexes are
            /// added.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's model name, built from the owning
                // entity, the property path and the value type. It keeps this TechDatenType
                // mapping separate from TechDatenType used on other entities. propertyCount 12
                // matches the twelve properties added below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);

                // Members are added to the complex type, not to the entity, so they are reached
                // through techDaten.ComplexType.
                var techDatenComplexType = techDaten.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType uses explicit fields such as
                // _archiviert, and PreferField reads and writes those fields. Renaming a field
                // breaks the lookup by name. ValueGenerated.Never means EF always sends the value
                // from code. Sentinel false makes false the unset value.
                var archiviert = techDatenComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                // Each column name carries the TechDaten prefix, so the value object's Archiviert
                // is stored in a column named TechDatenArchiviert in the attendance table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is an optional DateTime?, stored as NULL while the row is not
                // archived.
                var archiviertDatum = techDatenComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The user columns are limited to 4 characters. A longer value does not fit the
                // mapped column length.
                var archiviertUser = techDatenComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime. Its sentinel is the default DateTime (year
                // 1, month 1, day 1, 00:00:00), so a value left at default counts as unset. It
                // omits valueGenerated, unlike its siblings.
                var erstelltDatum = techDatenComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(System.DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
                // Stored as TechDatenErstelltDatum. Being non-nullable, this column needs a value
                // on every insert.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser omits nullable: true, unlike the other user columns, so it is
                // mapped as a required string of at most 4 characters.
                var erstelltUser = techDatenComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is optional, so a row that has never been changed can keep NULL
                // here.
                var geaendertDatum = techDatenComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertUser is optional, with the same 4-character limit as the other user
                // columns.
                var geaendertUser = techDatenComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false. Setting it only writes the
                // flag; EF does not filter or delete rows because of it.
                var geloescht = techDatenComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is an optional DateTime? with no generated value.
                var geloeschtDatum = techDatenComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is optional and limited to 4 characters, like ArchiviertUser and
                // GeaendertUser.
                var geloeschtUser = techDatenComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string of at most 50 characters, longer than the
                // 4-character user columns.
                var v5DbName = techDatenComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int? with no sentinel. Null stays distinct from 0.
                var v5ID = techDatenComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These annotations mirror the entity's own mapping in CreateAnnotations, so the
                // complex type resolves to the same table and no separate table or key is created
                // for it.
                techDatenComplexType.AddAnnotation("Relational:FunctionName", null);
                techDatenComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                techDatenComplexType.AddAnnotation("Relational:SqlQuery", null);
                techDatenComplexType.AddAnnotation("Relational:TableName", "UnterrichteKlassenbuchAnwesenheiten");
                techDatenComplexType.AddAnnotation("Relational:ViewName", null);
                techDatenComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property, not the complex type. Create ignores the result,
                // but the property is already attached to declaringType.
                return techDaten;
            }
        }
    }
}
