/*
 * Registers three Ereignis-valued complex properties (AustrittVorzeitigAA, AustrittVorzeitigTräger
 * and Eintritt) on the runtime Entity Framework Core model of TeilnehmerEmawDaten. Each nested
 * class has one Create method. It takes the entity type that was already built and attaches the
 * complex property. It then adds the three scalar members Datum, Erledigt and ID and maps them to
 * columns of the EMAW.TeilnehmerEmawDaten table. The three classes differ only in the property
 * name, which is also the column-name prefix, so all nine columns share one table and are kept
 * apart only by those prefixes.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace Priletra.life.data.CompiledModels
{
    public partial class TeilnehmerEmawDatenEntityType
    {
        /// <summary>
        /// Builds the mapping for AustrittVorzeitigAA, whose columns all begin with
        /// AustrittVorzeitigAA.
        /// </summary>
        public static class AustrittVorzeitigAAComplexProperty
        {
            /// <summary>
            /// declaringType must be the runtime entity type for TeilnehmerEmawDaten, because the
            /// reflection lookups below read members of that class and the annotations place the
            /// columns in its table.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name ending in "#Ereignis" gives this usage of Ereignis its own complex type
                // in the model. nullable: false makes the Ereignis value itself required, even
                // though its Datum and ID may be null. PreferField makes EF read and write through
                // the auto-property's backing field, found by the name C# gives such fields,
                // instead of the setter. Snapshot tracking finds changes by comparing against a
                // copy of the original values. propertyCount: 3 matches the three AddProperty
                // calls below and has to change with them.
                var property = declaringType.AddComplexProperty(
                    "AustrittVorzeitigAA",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AustrittVorzeitigAA#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("AustrittVorzeitigAA", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<AustrittVorzeitigAA>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 3,
                    complexPropertyCount: 0);

                // The members are added to the complex type and not to the entity type, so they
                // belong to this single usage of Ereignis.
                var complexType = property.ComplexType;

                // Datum is a nullable DateTime reached through the private _datum field of
                // Ereignis. Every lookup here is by name string, so renaming a member in Ereignis
                // means changing the matching string as well.
                var datum = complexType.AddProperty(
                    "Datum",
                    typeof(Nullable<System.DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // The column name is the prefix plus the member name, for example
                // "AustrittVorzeitigAA" + "Datum" gives AustrittVorzeitigAADatum, which keeps it
                // apart from EintrittDatum in the same table.
                datum.AddAnnotation("Relational:ColumnName", "AustrittVorzeitigAADatum");
                // None means SQL Server generates no value for this column, with no identity and
                // no sequence, so the value always comes from the entity.
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Erledigt is a non-nullable bool backed by _erledigt. The sentinel false is the
                // value EF treats as not set, and it is also the default value of bool.
                var erledigt = complexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // Gives the column AustrittVorzeitigAAErledigt, which holds a plain bool value and
                // no null, since the property is not nullable.
                erledigt.AddAnnotation("Relational:ColumnName", "AustrittVorzeitigAAErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ID passes no backing field, so even with PreferField, EF goes through the ID
                // property's own accessors for this member.
                var iD = complexType.AddProperty(
                    "ID",
                    typeof(Nullable<System.Guid>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Gives the column AustrittVorzeitigAAID, a nullable Guid.
                iD.AddAnnotation("Relational:ColumnName", "AustrittVorzeitigAAID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The table and schema entries place the complex type in the owning entity's table
                // EMAW.TeilnehmerEmawDaten. The null entries for function, SQL query and view
                // state that it is mapped to none of those.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the property with all three members and annotations already attached, so
                // the caller receives a complete mapping.
                return property;
            }
        }

        /// <summary>
        /// Same layout as AustrittVorzeitigAAComplexProperty, with the prefix
        /// AustrittVorzeitigTräger. The umlaut appears in the reflection lookups and in the column
        /// names, so the database columns must carry it exactly.
        /// </summary>
        public static class AustrittVorzeitigTrägerComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The backing field name "<AustrittVorzeitigTräger>k__BackingField" has to match
                // the auto-property's name character for character, including the ä.
                var property = declaringType.AddComplexProperty(
                    "AustrittVorzeitigTräger",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AustrittVorzeitigTräger#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("AustrittVorzeitigTräger", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<AustrittVorzeitigTräger>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 3,
                    complexPropertyCount: 0);

                // This is a separate complex type from the one in
                // AustrittVorzeitigAAComplexProperty, even though both wrap Ereignis, so members
                // added here do not affect that mapping.
                var complexType = property.ComplexType;

                var datum = complexType.AddProperty(
                    "Datum",
                    typeof(Nullable<System.DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Yields AustrittVorzeitigTrägerDatum, and the calls below yield
                // AustrittVorzeitigTrägerErledigt and AustrittVorzeitigTrägerID: three of the nine
                // columns this file places in one table.
                datum.AddAnnotation("Relational:ColumnName", "AustrittVorzeitigTrägerDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var erledigt = complexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // A bool column, so an Ereignis here that was never marked done is stored as false
                // rather than null.
                erledigt.AddAnnotation("Relational:ColumnName", "AustrittVorzeitigTrägerErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var iD = complexType.AddProperty(
                    "ID",
                    typeof(Nullable<System.Guid>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                iD.AddAnnotation("Relational:ColumnName", "AustrittVorzeitigTrägerID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Uses the same table and schema as the other two mappings, which is why each
                // needs its own column prefix.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return property;
            }
        }

        /// <summary>
        /// Eintritt mapping. As in the other classes, the prefix equals the property name, giving
        /// EintrittDatum, EintrittErledigt and EintrittID.
        /// </summary>
        public static class EintrittComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The Eintritt value on a TeilnehmerEmawDaten is declared required, just like the
                // two exit events, so each of the three Ereignis values is expected to be present
                // on the entity.
                var property = declaringType.AddComplexProperty(
                    "Eintritt",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Eintritt#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("Eintritt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<Eintritt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 3,
                    complexPropertyCount: 0);

                var complexType = property.ComplexType;

                // Shares the _datum field lookup with the other two mappings, so all three read
                // dates through the same Ereignis member.
                var datum = complexType.AddProperty(
                    "Datum",
                    typeof(Nullable<System.DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                datum.AddAnnotation("Relational:ColumnName", "EintrittDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Erledigt again uses sentinel false, so an Eintritt that is not done looks the
                // same to EF as an unset value.
                var erledigt = complexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "EintrittErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Like the other ID members, it is read through its property because no field is
                // given.
                var iD = complexType.AddProperty(
                    "ID",
                    typeof(Nullable<System.Guid>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Gives the column EintrittID, which may stay null when the event has no
                // identifier.
                iD.AddAnnotation("Relational:ColumnName", "EintrittID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The annotations are repeated on each complex type because each one is a separate
                // type in the model, not a shared one.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the finished Eintritt property, just as the other two Create methods do.
                return property;
            }
        }
    }
}
