#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class TeilnehmerEmawDatenEntityType
    {
        /// <summary>
        /// Maps the Austritt member; every column of this Ereignis carries the prefix Austritt.
        /// </summary>
        public static class AustrittComplexProperty
        {
            /// <summary>
            /// Expects the runtime entity type for TeilnehmerEmawDaten, because every reflection
            /// lookup below runs against that class and the Ereignis class.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // nullable: false makes the Ereignis value itself required. PreferField makes EF
                // read and write the backing field of the auto-implemented Austritt property
                // rather than its accessors. propertyCount: 3 matches the three AddProperty calls
                // that follow. The name lookups are exact, so renaming the entity property means
                // updating both strings here.
                var complexProperty = declaringType.AddComplexProperty(
                    "Austritt",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Austritt#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("Austritt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<Austritt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 3);

                // Datum, Erledigt and ID go on the complex type rather than on the entity, so
                // their names only need to be unique within this Ereignis.
                var type = complexProperty.ComplexType;

                // A nullable DateTime read through the _datum field. Sentinel null means a null
                // Datum counts as the unset value.
                var datum = type.AddProperty(
                    "Datum",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);

                // Without a prefixed column name, the three Ereignis members of one table would
                // all map to a column named Datum. Here Datum becomes AustrittDatum.
                datum.AddAnnotation("Relational:ColumnName", "AustrittDatum");
                // None means SQL Server assigns no identity or sequence value, so the stored value
                // is always the one the application sets.
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // No nullable argument is passed and bool cannot hold null, so the column is
                // required. Sentinel false marks false as the unset value, read through the
                // _erledigt field.
                var erledigt = type.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);

                // Erledigt becomes AustrittErledigt.
                erledigt.AddAnnotation("Relational:ColumnName", "AustrittErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // No fieldInfo is given for ID, so EF accesses it through the ID property itself
                // despite PreferField. The value is a nullable Guid, with null as the unset value.
                var iD_ = type.AddProperty(
                    "ID",
                    typeof(System.Nullable<System.Guid>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);

                // ID becomes AustrittID.
                iD_.AddAnnotation("Relational:ColumnName", "AustrittID");
                iD_.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The null function name, SQL query, view name and view schema leave the complex
                // type mapped only to a table. That table is EMAW.TeilnehmerEmawDaten, the owner's
                // own, so these columns live in the owner's row.
                type.AddAnnotation("Relational:FunctionName", null);
                type.AddAnnotation("Relational:Schema", "EMAW");
                type.AddAnnotation("Relational:SqlQuery", null);
                type.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                type.AddAnnotation("Relational:ViewName", null);
                type.AddAnnotation("Relational:ViewSchema", null);

                // Returns the registered complex property so the caller can keep a reference to
                // it.
                return complexProperty;
            }
        }

        /// <summary>
        /// Has the same shape as the Austritt mapping; only the names and the prefix
        /// AustrittAblehnung differ. A change to how Ereignis is mapped has to be repeated in all
        /// three classes.
        /// </summary>
        public static class AustrittAblehnungComplexProperty
        {
            /// <summary>
            /// Takes the same TeilnehmerEmawDaten runtime entity type and returns the new complex
            /// property.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The name string ending in AustrittAblehnung#Ereignis identifies this complex
                // type separately from the other two, even though all three use the CLR type
                // Ereignis.
                var complexProperty = declaringType.AddComplexProperty(
                    "AustrittAblehnung",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AustrittAblehnung#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("AustrittAblehnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<AustrittAblehnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 3);

                // This complex type is a separate object from Austritt's, so annotating its
                // members does not affect the columns of Austritt.
                var type = complexProperty.ComplexType;

                // Same nullable Datum mapping as in Austritt, with null as the unset value.
                var datum = type.AddProperty(
                    "Datum",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);

                // Datum becomes AustrittAblehnungDatum, so it sits beside AustrittDatum in the
                // same row without a clash.
                datum.AddAnnotation("Relational:ColumnName", "AustrittAblehnungDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool, with false as the unset value.
                var erledigt = type.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);

                // Erledigt becomes AustrittAblehnungErledigt.
                erledigt.AddAnnotation("Relational:ColumnName", "AustrittAblehnungErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ID again has no fieldInfo, so EF uses the property accessors.
                var iD_ = type.AddProperty(
                    "ID",
                    typeof(System.Nullable<System.Guid>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);

                // ID becomes AustrittAblehnungID.
                iD_.AddAnnotation("Relational:ColumnName", "AustrittAblehnungID");
                iD_.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Maps to the same schema and table as Austritt, so both Ereignis values share one
                // row of TeilnehmerEmawDaten.
                type.AddAnnotation("Relational:FunctionName", null);
                type.AddAnnotation("Relational:Schema", "EMAW");
                type.AddAnnotation("Relational:SqlQuery", null);
                type.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                type.AddAnnotation("Relational:ViewName", null);
                type.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property to the caller, as in Austritt.
                return complexProperty;
            }
        }

        /// <summary>
        /// Maps the AustrittBestätigung member, with that prefix on every column.
        /// </summary>
        public static class AustrittBestätigungComplexProperty
        {
            /// <summary>
            /// Takes the same TeilnehmerEmawDaten runtime entity type and returns the new complex
            /// property.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The property name, the backing field name and the type name all contain ä. The
                // reflection lookups compare names exactly, so these strings must match the member
                // on TeilnehmerEmawDaten character for character.
                var complexProperty = declaringType.AddComplexProperty(
                    "AustrittBestätigung",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AustrittBestätigung#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("AustrittBestätigung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<AustrittBestätigung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance)!,
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 3);

                // This complex type gets its own Datum, Erledigt and ID members, separate from the
                // other two Ereignis mappings.
                var type = complexProperty.ComplexType;

                // Nullable DateTime read through _datum, with null as the unset value.
                var datum = type.AddProperty(
                    "Datum",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);

                // Datum becomes AustrittBestätigungDatum, so the database column name also
                // contains ä.
                datum.AddAnnotation("Relational:ColumnName", "AustrittBestätigungDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool, with false as the unset value.
                var erledigt = type.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);

                // Erledigt becomes AustrittBestätigungErledigt.
                erledigt.AddAnnotation("Relational:ColumnName", "AustrittBestätigungErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable Guid accessed through the ID property, since no backing field is
                // passed.
                var iD_ = type.AddProperty(
                    "ID",
                    typeof(System.Nullable<System.Guid>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    sentinel: null);

                // ID becomes AustrittBestätigungID.
                iD_.AddAnnotation("Relational:ColumnName", "AustrittBestätigungID");
                iD_.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Same table-only mapping to EMAW.TeilnehmerEmawDaten, so the row holds nine
                // Ereignis columns across the three complex properties.
                type.AddAnnotation("Relational:FunctionName", null);
                type.AddAnnotation("Relational:Schema", "EMAW");
                type.AddAnnotation("Relational:SqlQuery", null);
                type.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                type.AddAnnotation("Relational:ViewName", null);
                type.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property to the caller, as the other two Create methods do.
                return complexProperty;
            }
        }
    }
}
