/*
 * Builds the runtime EF Core metadata for the MassnahmeplanungTnSchritte entity. Create registers
 * the entity type with seven scalar properties, the Zeitraum complex property and one index. The
 * two CreateForeignKey methods then link it to principal entity types, and CreateAnnotations maps
 * it to its table. The methods share the RuntimeEntityType and look properties up by name, so
 * Create must run on the declaring type before either foreign-key method, and the principal type
 * must already own a key on ID. Each property is read and written through a field found by
 * reflection on the entity or value class.
 */
namespace Priletra.life.data.CompiledModels
{
    #pragma warning disable 219, 612, 618

    /// <summary>
    /// Runtime metadata for a planned step of a measure plan, mapped to table
    /// ZALLELIO.MassnahmeplanungTnSchritte. Every call into the EF model API here must agree with the
    /// entity class: a renamed property or backing field makes GetProperty or GetField return null,
    /// and the model then carries no member to read or write.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class MassnahmeplanungTnSchritteEntityType
    {
        /// <summary>
        /// Returns the new entity type, which the caller later passes to the foreign-key and
        /// annotation methods. When baseEntityType is given, this type is placed under it, so
        /// lookups such as FindProperty("ID") in CreateForeignKey1 can reach members declared
        /// there.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's collections up front and match what this file adds: seven
            // AddProperty calls, one complex property (Zeitraum), one navigation on this side
            // (Massnahmeplanung, in CreateForeignKey2), two foreign keys and one index. Snapshot
            // tracking finds changes by comparing current values with a copy taken when the entity
            // was attached, so the entity class needs no change notifications.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte",
                typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte),
                baseEntityType,
                changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                discriminatorValue: "MassnahmeplanungTnSchritte",
                propertyCount: 7,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // Optional text: nullable is true and, unlike Thema, no maxLength is set. PreferField
            // makes EF Core read and write the auto-property's hidden field directly instead of
            // going through the property's get and set accessors.
            var inhalt = runtimeEntityType.AddProperty(
                "Inhalt",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("Inhalt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<Inhalt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // None marks an ordinary column with no SQL Server identity or sequence behind it.
            // Every property below carries the same annotation.
            inhalt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required int. The sentinel 0 is the value EF Core treats as unset, and it equals the
            // CLR default. Nothing generates a value here, so a new entity that leaves LinkArt at
            // 0 is saved with 0.
            var linkArt = runtimeEntityType.AddProperty(
                "LinkArt",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("LinkArt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<LinkArt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            linkArt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same pattern as LinkArt. No foreign key or index in this file uses LinkArt or
            // LinkID, so here they are plain required integers.
            var linkID = runtimeEntityType.AddProperty(
                "LinkID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("LinkID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<LinkID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            linkID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column to the parent planning row. CreateForeignKey2 ties it to the
            // principal's ID key, and the index at the end of Create covers it. With sentinel 0L,
            // a new step whose parent is set only through the Massnahmeplanung navigation gets its
            // value when EF Core fixes up the relationship.
            var massnahmeplanungID = runtimeEntityType.AddProperty(
                "MassnahmeplanungID",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("MassnahmeplanungID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<MassnahmeplanungID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0L);
            massnahmeplanungID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text with no length limit, set up the same way as Inhalt.
            var methoden = runtimeEntityType.AddProperty(
                "Methoden",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("Methoden", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<Methoden>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            methoden.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is an int? with no sentinel, so unlike LinkArt a null value is kept and
            // stored as a database NULL.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only required string. nullable false and maxLength 100 shape the column and
            // parameter mapping. EF Core does not check the length itself before saving.
            var thema = runtimeEntityType.AddProperty(
                "Thema",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("Thema", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<Thema>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 100,
                nullable: false);
            thema.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Called inside Create, so the Zeitraum complex property and its two columns exist
            // whenever Create has returned.
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The index covers only MassnahmeplanungID, the column CreateForeignKey2 uses, so it
            // is the model's index for that relationship.
            var _ix_FK_Massnahmeplanung = runtimeEntityType.AddIndex(
                new[] { massnahmeplanungID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's ID to the principal's ID key one-to-one. Because the link is required
        /// and unique, each row here needs a principal row with the same ID, and a principal has at
        /// most one such row. Cascade deletes this row with its principal. No navigation is added
        /// for this link.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Create adds no ID property, so this lookup depends on FindProperty finding ID on a
            // base entity type. FindKey must match a key made of exactly the principal's ID
            // property.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Many-to-one link from MassnahmeplanungID to the principal's ID. unique is false, so one
        /// principal can own many steps, and Cascade deletes all of them with it. Unlike
        /// CreateForeignKey1, this method also adds both ends of the relationship as navigations.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MassnahmeplanungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // Reference from a step to its parent MassnahmeplanungTn. onDependent true puts it on
            // this foreign-key side, and it is the single navigation counted in Create's
            // navigationCount.
            var massnahmeplanung = declaringEntityType.AddNavigation("Massnahmeplanung",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("Massnahmeplanung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<Massnahmeplanung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Collection on the principal that lists its steps, typed as
            // List<MassnahmeplanungTnSchritte>. The reflection here targets MassnahmeplanungTn, so
            // this property and its field must exist on that class. When a step is added to this
            // list and saved, change detection sets the step's MassnahmeplanungID from the
            // principal's key.
            var planungsschritte = principalEntityType.AddNavigation("Planungsschritte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetProperty("Planungsschritte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTn).GetField("<Planungsschritte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to a table rather than a view, function or SQL query. The null annotations
        /// disable those alternatives, and the schema and table name select the target.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MassnahmeplanungTnSchritte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to read values back through an OUTPUT clause when
            // saving rows of this table, which it otherwise does by default.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Holds the setup for the Zeitraum complex property. Create calls its Create method once
        /// per declaring entity type.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type name combines the entity name, the property name and the value
                // type, which gives this use of ZeitraumType a name of its own. propertyCount 2
                // matches the Bis and Von properties added below.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MassnahmeplanungTnSchritte).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 2);

                var complexType = zeitraum.ComplexType;

                // Here the fields are ZeitraumType's own private fields bis and von, not
                // auto-property fields. With PreferField, EF Core sets them without running the
                // Bis and Von accessors.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // Both dates are stored in the step's own row under explicit column names. Bis and
                // Von are both nullable, so either end of the period may be stored as NULL.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owning entity's schema and table, because its
                // values live in the same row and not in a table of their own.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "MassnahmeplanungTnSchritte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The created complex property is returned, though the call in the entity's Create
                // does not use it.
                return zeitraum;
            }
        }
    }
}
